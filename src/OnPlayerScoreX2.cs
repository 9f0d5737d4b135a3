/*
 * Sets the global score multiplier to 2 for a number of seconds read from PlayerPrefs key ScoreX2,
 * where a stored 0 becomes 8, and sets it back to 1 once the shared static countdown reaches zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OnPlayerScoreX2 : MonoBehaviour
{

	/// <summary>
	/// Static, so every instance reads and counts down the same value, in seconds.
	/// </summary>
	public static float time;

    void Start()
    {
        if (PlayerPrefs.GetInt("ScoreX2") == 0)
        {
            PlayerPrefs.SetInt("ScoreX2", 8);
        }
        time = PlayerPrefs.GetInt("ScoreX2");
        StaticParams.scoreMultiplyer = 2;
        StartCoroutine(Do());
    }

    IEnumerator Do()
    {
        while (time > 0)
        {
            yield return new WaitForEndOfFrame();
            time -= Time.deltaTime;
        }
        StaticParams.scoreMultiplyer = 1;   // give default score
    }
}
