/*
 * Makes the player invulnerable for a number of seconds read from PlayerPrefs key shield, where a
 * stored 0 becomes 8, and attaches a visual effect to the player for that time. Start finds the
 * PlayerMoveVer3, sets its god flag, spawns the effect one unit above the player's position,
 * parents it to the player and starts the countdown. When the countdown ends, Do destroys the
 * effect, leaves god set only if an OnPlayerTurbo is also present, and removes this component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OnPlayerShield : MonoBehaviour
{
    PlayerMoveVer3 playerMoveVer3;
    [HideInInspector]
    public float time;
    [HideInInspector]
    public GameObject goEffectSource;
    GameObject goEffectOnPlayer;

    void Start()
    {
        playerMoveVer3 = FindObjectOfType<PlayerMoveVer3>();
        if (PlayerPrefs.GetInt("shield") == 0)
        {
            PlayerPrefs.SetInt("shield", 8);
        }
        time = PlayerPrefs.GetInt("shield");
        playerMoveVer3.god = true;
        goEffectOnPlayer = (GameObject)Instantiate(goEffectSource, playerMoveVer3.transform.position, Quaternion.identity);
        goEffectOnPlayer.transform.localPosition = new Vector3(goEffectOnPlayer.transform.position.x, goEffectOnPlayer.transform.position.y + 1, transform.position.z);
        goEffectOnPlayer.transform.parent = playerMoveVer3.transform;
        StartCoroutine(Do());
    }

    IEnumerator Do()
    {
        while (time > 0)
        {
            time -= Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        Destroy(goEffectOnPlayer);
        // A turbo still running keeps the player invulnerable.
        playerMoveVer3.god = playerMoveVer3.GetComponent<OnPlayerTurbo>();
        Destroy(GetComponent<OnPlayerShield>());
    }
}
