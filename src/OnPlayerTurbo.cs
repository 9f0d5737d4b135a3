/*
 * Gives a timed speed boost for a number of seconds read from PlayerPrefs key turbo, where a
 * stored 0 becomes 5. During the boost the player is invulnerable and the score multiplier is 3.
 * While time remains, Do moves speedMoveForvard toward 40 at 10 units per second. It then destroys
 * the effects and brings the speed back down to the value saved in Start, restores the multiplier
 * to 1, leaves god set only if a shield is present, and removes this component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OnPlayerTurbo : MonoBehaviour
{
    float defaultSpeed;
    PlayerMoveVer3 playerMoveVer3;
    public float time;

    [HideInInspector]
    public GameObject goSourceEffectTurboFront;
	[HideInInspector]
	public GameObject goSourceEffectTurboBack;
	GameObject goEffectTurboFront;
	GameObject goEffectTurboBack;
	float lerpToSpeed = 40;

    void Start()
    {
        
		playerMoveVer3 = FindObjectOfType<PlayerMoveVer3>();
        if (PlayerPrefs.GetInt("turbo") == 0)
        {
            PlayerPrefs.SetInt("turbo", 5);
        }
		time = PlayerPrefs.GetInt("turbo");
        playerMoveVer3.god = true;
        // Saved before any change so the second loop in Do knows where to stop. With the default 5
        // s and a starting speed of 20, the speed reaches 40 after 2 s and takes another 2 s to
        // come back down.
        defaultSpeed = playerMoveVer3.speedMoveForvard;
		goEffectTurboFront = (GameObject)Instantiate(goSourceEffectTurboFront, playerMoveVer3.transform.position, Quaternion.identity);
		goEffectTurboFront.transform.parent = playerMoveVer3.transform;
		goEffectTurboFront.transform.localPosition = new Vector3(goEffectTurboFront.transform.localPosition.x, goEffectTurboFront.transform.localPosition.y + 0.5f, goEffectTurboFront.transform.localPosition.z);
        StartCoroutine(Do());
    }

    IEnumerator Do()
    {
        while (time > 0)
        {
            time -= Time.deltaTime; 
            StaticParams.scoreMultiplyer = 3;
            playerMoveVer3.speedMoveForvard = Mathf.MoveTowards(playerMoveVer3.speedMoveForvard, lerpToSpeed, Time.deltaTime * 10);
            yield return new WaitForEndOfFrame();
        }
		Destroy(goEffectTurboBack);
		Destroy(goEffectTurboFront);
		while (playerMoveVer3.speedMoveForvard > defaultSpeed)
        {
            playerMoveVer3.speedMoveForvard = Mathf.MoveTowards(playerMoveVer3.speedMoveForvard, defaultSpeed, Time.deltaTime * 10);
            yield return new WaitForEndOfFrame();
        }
        StaticParams.scoreMultiplyer = 1;
        // A shield still running keeps the player invulnerable.
        playerMoveVer3.god = playerMoveVer3.GetComponent<OnPlayerShield>();
        Destroy(GetComponent<OnPlayerTurbo>());
    }

    void Update()
    {

	}
}
