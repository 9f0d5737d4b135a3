/*
 * Daily crystal collection task that allows at most one crystal per new day, up to five in total.
 * The day test from TaskBase decides whether a crystal may appear. SaveTodayCrystalTaken adds to
 * the "CountCrystals" PlayerPrefs total and stamps the day. The panel row shows five slots filled
 * up to that total, and any crystal object left on the scene is destroyed at game over.
 */
using UnityEngine;
using UnityEngine.UI;

public class Task_Crystals : TaskBase
{
	public static Task_Crystals instance;
	public TaskPanelParams currentTaskPanelParams;
	public Sprite spriteCrystalActual;
	public Sprite spriteCrystalNotActual;
	public Sprite spriteTaskCompleted;
	public GameObject sourceCrystal, goCrystalOnScene;

    public string taskName = "TaskCrystals";

    public Task_Crystals ()
	{
	}

	void Awake ()
	{
		instance = this;

		TaskController.OnButtonShowPanelPressed += new TaskController.DelShowPanel (MetOnButtonShowPanelPressed);
		Controller.OnGameOver += new Controller.delGameOver (MetOnGameOver);
	}

	void Start ()
	{
		currentTaskPanelParams = InitializeElementPanelParams ("TaskCrystals");
        RebuildPanel ();
	}

	bool IsNeedDropCrystal ()
	{
		switch(WhatIsTheDay (taskName))
		{
		case DayChangeType.sameDay:
			return false;

		case DayChangeType.nextDay:
			return true;

		case DayChangeType.noInternet:
			return false;

		default:
			return false;
		}
	}

	public bool IsNeedDropCrystalRightNow ()
	{
		// True only on a new day with no crystal object present, so a second crystal is not
		// requested while one exists.
		if (IsNeedDropCrystal () && !goCrystalOnScene) {
			return true;
		} else {
			return false;
		}
	}

	public void DropCrystalRightNow (GameObject _goExchange)
	{
	}

	void MetOnButtonShowPanelPressed ()
	{
		RebuildPanel ();
	}
	public bool IsAllowedDropCrystal()
	{
		// Once five crystals are collected the task is no longer actual, and further drops are
		// refused before the day is checked.
		if (!CheckIsTaskActual())
			return false;

		DayChangeType _day = WhatIsTheDay (taskName);

		switch (_day)
		{
		case DayChangeType.sameDay:
			return false;

		case DayChangeType.nextDay:
			return true;

		case DayChangeType.noInternet:
			return false;

		default:
			return false;
		}
	}


	public void SaveTodayCrystalTaken()
	{
        // Stamping the day after counting makes later checks today return sameDay, which blocks
        // another drop until the next day.
        PlayerPrefs.SetInt ("CountCrystals", PlayerPrefs.GetInt("CountCrystals") + 1);
		SaveDay (taskName);
	}

	void MetOnGameOver ()
	{
		if (goCrystalOnScene) {
			GameObject.Destroy(goCrystalOnScene);

		}

	}

	void RebuildPanel ()
	{
		
		// The panel needs at least five Level_ children. Example: with CountCrystals at 3, slots 0
		// to 2 get the actual sprite and slots 3 and 4 get the not-actual sprite.
		for (int i = 0; i < 5; i++) {
            if (i < PlayerPrefs.GetInt("CountCrystals")) {
				currentTaskPanelParams.list_levels[i].GetComponent<Image>().overrideSprite = spriteCrystalActual;
			} else {
				currentTaskPanelParams.list_levels[i].GetComponent<Image>().overrideSprite = spriteCrystalNotActual;
			}
		
		}

		switch (WhatIsTheDay (taskName)) {
		case DayChangeType.sameDay:
            currentTaskPanelParams.textTextComment.text = Language.Translate(TextMessage.crystalCommentLeft);
            break;
		
		case DayChangeType.nextDay:
            currentTaskPanelParams.textTextComment.text = Language.Translate(TextMessage.crystallWaits);
            break;
			
		case DayChangeType.noInternet:
			currentTaskPanelParams.textTextComment.text = Language.Translate(TextMessage.noInternet);
			break;
			
		default:
			break;
		}

		currentTaskPanelParams.textTaskDescription.text = Language.Translate(TextMessage.crystalTask);

        // The completed mark shows only when the total is exactly five.
        if (PlayerPrefs.GetInt("CountCrystals") == 5) {
			currentTaskPanelParams.goImageTaskCompleted.SetActive(true);
		} else {
			currentTaskPanelParams.goImageTaskCompleted.SetActive(false);
		}

	}

	public void AddQueueCrystalFound()
	{
		TaskCompletedParams _tcp = new TaskCompletedParams();
		_tcp.textTask =  Language.Translate(TextMessage.taskCrystalFound);
		_tcp.spriteCompletedTask = spriteTaskCompleted;
		TaskController.instance.AddQueueCompletedParams (_tcp);
	}


	public override bool CheckIsTaskActual ()
	{
        if (PlayerPrefs.GetInt("CountCrystals") < 5)
			return true;
		else
			return false;
	}
}
