/*
 * Daily task that counts the games finished today and pays 400 money once the count reaches
 * targetGamesCount. Each game over increments a per-day PlayerPrefs counter. When the target is
 * reached and today is not yet confirmed, it queues a pop-up on TaskController, and the confirm
 * button's event then pays and marks the day as confirmed. The task-list button rebuilds the panel
 * row from the same counter.
 */
using UnityEngine;
using UnityEngine.UI;

public class Task_CountPlay : TaskBase
{
	public static Task_CountPlay instance;
	public TaskPanelParams currentTaskPanelParams;
	public Sprite spriteTaskCompleted;

	/// <summary>
	/// Static cache of today's count, refreshed from PlayerPrefs by CalculateResult or
	/// IncrementResult before each use.
	/// </summary>
	public static int gamesPlayed;

	private string taskName = "TaskCountPlay";

	public float targetGamesCount = 20f;

	public Task_CountPlay ()
	{

	}

	void Awake ()
	{
		instance = this;

		TaskController.OnButtonShowPanelPressed += new TaskController.DelShowPanel (MetOnButtonShowPanelPressed);
		TaskController.OnButtonTaskCompletedPanelPressed += new TaskController.DelShowPanel (TaskController_OnButtonTaskCompletedPanelPressed);	
		Controller.OnGameOver += new Controller.delGameOver (MetOnGameOver);
	
	}

	void TaskController_OnButtonTaskCompletedPanelPressed ()
	{
		// Any task's pop-up raises this, so only a reached and unpaid target pays.
		if (!CheckIsTaskCompleted () || !IsNeedGiveTodayReward ())
			return;
		GiveReward();

		// The key is the task name followed by the day, for example "TaskCountPlay45_confirmed" on
		// day 45, so each new day starts unconfirmed.
		PlayerPrefs.SetInt (taskName + EZ_Time.myDateTime.DayOfYear + "_confirmed", 1);
	}

	void Start ()
	{
		currentTaskPanelParams = InitializeElementPanelParams (taskName);
	}

	void MetOnButtonShowPanelPressed ()
	{
		RebuildPanel ();
	}

	void MetOnGameOver ()
	{
		SaveDay(taskName);
		IncrementResult();

		// While today stays unconfirmed, every game over past the target queues another pop-up.
		if (CheckIsTaskCompleted()) {
			TaskCompletedQueue();
		}


	}

	bool CheckIsTaskCompleted()
	{
		CalculateResult();

		if (gamesPlayed >= targetGamesCount) {
			return true;
		} else {
			return false;
		}
	}

	bool IsNeedGiveTodayReward()
	{

		if (PlayerPrefs.GetInt (taskName + EZ_Time.myDateTime.DayOfYear + "_confirmed") == 0) {
			return true;
		} else {
			return false;
		}
	}

	void RebuildPanel ()
	{
		// Because the day is saved just before, WhatIsTheDay below returns sameDay unless the year
		// is 1.
		SaveDay (taskName);
		CalculateResult();

		currentTaskPanelParams.textTaskDescription.text = Language.Translate (TextMessage.play20Games);

		if (gamesPlayed >= targetGamesCount) {
			currentTaskPanelParams.goImageTaskCompleted.SetActive(true);
			currentTaskPanelParams.textTextComment.text = Language.Translate(TextMessage.TaskCompleted);
		} else {
			switch (WhatIsTheDay (taskName)) {
			case DayChangeType.sameDay:
				// Example: with 13 games played and a target of 20, the comment shows the
				// translated text followed by ": 7".
				currentTaskPanelParams.textTextComment.text = Language.Translate(TextMessage.gamesToPlayLeft) +": " + (int)(targetGamesCount - gamesPlayed);
				break;

			case DayChangeType.nextDay:
				currentTaskPanelParams.textTextComment.text = Language.Translate(TextMessage.gamesToPlayLeft) +": " + (int)(targetGamesCount - gamesPlayed);

				break;

			case DayChangeType.noInternet:
				currentTaskPanelParams.textTextComment.text = Language.Translate(TextMessage.noInternet);

				break;

			default:
				break;
			}


			currentTaskPanelParams.goImageTaskCompleted.SetActive(false);
		}



	}

	void CalculateResult ()
	{
		// The key is day, name and suffix, for example "45TaskCountPlaytodayGames"; an absent key
		// reads as 0, so each new day starts from zero.
		gamesPlayed = PlayerPrefs.GetInt (EZ_Time.myDateTime.DayOfYear + taskName + "todayGames");
	}

	void IncrementResult ()
	{
		int games = PlayerPrefs.GetInt (EZ_Time.myDateTime.DayOfYear + taskName + "todayGames");
		games++;
		gamesPlayed = games;
		PlayerPrefs.SetInt (EZ_Time.myDateTime.DayOfYear + taskName + "todayGames", gamesPlayed);
	}

	void TaskCompletedQueue()
	{
		if (IsNeedGiveTodayReward ()) {
			TaskCompletedParams _tcp = new TaskCompletedParams();
			_tcp.textTask = Language.Translate(TextMessage.taskCompletedCountPlay);
			_tcp.spriteCompletedTask = spriteTaskCompleted;
			TaskController.instance.AddQueueCompletedParams(_tcp);
		}
	}

	void GiveReward()
	{

		PlayerPrefs.SetInt ("money", PlayerPrefs.GetInt ("money") + 400);

	}
}
