/*
 * Singleton whose Awake stores the instance. GameOver notifies each OnGameOver subscriber, then
 * has TaskController check completed tasks.
 */
using UnityEngine;
using System.Collections.Generic;

public class Controller : MonoBehaviour
{
	public static Controller instance;
	public List<GameObject> list_BonusesOnScene = new List<GameObject>();

	public delegate void delGameOver();
	public static event delGameOver OnGameOver;

	void Awake()
	{
		instance = this;
	}

	public void GameOver()
	{
		if (OnGameOver != null)
			OnGameOver();
		TaskController.instance.OnGameoverCheckCompletedTasks();
	}
}
