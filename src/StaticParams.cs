/*
 * Shared values for one game: the scene fills the prefab lists, and Awake resets the statics on
 * each load (multipliers to 1, game not over, player set to the object tagged Player). AutoFade
 * waits half a second, then loads the level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StaticParams : MonoBehaviour
{
	public List<GameObject> list_Candies = new List<GameObject>();
	public List<GameObject> list_Bonuses = new List<GameObject>();

	public static GameObject player;
	public static bool isGameOver;
	public static int coinsMultiplyer = 1;
	public static int scoreMultiplyer = 1;
	public static float speedMultiplyer = 1;

	void Awake()
	{
		player = GameObject.FindGameObjectWithTag("Player");
		isGameOver = false;
		coinsMultiplyer = 1;
		scoreMultiplyer = 1;
		speedMultiplyer = 1;
	}

	// The flag is kept for its callers; nothing reads it.
	public static IEnumerator AutoFade(string levelName, bool flag)
	{
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel(levelName);
	}
}
