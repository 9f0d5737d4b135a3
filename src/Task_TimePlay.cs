/*
 * Accumulates play time per day-of-year in PlayerPrefs and pays 400 money once today's total
 * passes targetTime minutes. Update adds frame time to the static timeSpend while the game is not
 * over. CalculateResult merges that time with the stored daily value. On game over, a reached and
 * unpaid target is queued on TaskController. The completed-panel event then pays and marks the day
 * confirmed.
 */
using UnityEngine;

public class Task_TimePlay : TaskBase
{
    private string taskName = "TaskTimePlay";
    public static Task_TimePlay instance;
    public TaskPanelParams currentTaskPanelParams;
    public Sprite spriteTaskCompleted;

    public float targetTime=1;
    public static float timeSpend;
    /// <summary>
    /// timeSaved holds the timeSpend value last written, so CalculateResult adds only the time
    /// played since then.
    /// </summary>
    static float timeSaved;

    void Awake ()
    {
        instance = this;

        TaskController.OnButtonShowPanelPressed +=MetOnButtonShowPanelPressed;
        TaskController.OnButtonTaskCompletedPanelPressed +=TaskController_OnButtonTaskCompletedPanelPressed;
        Controller.OnGameOver += MetOnGameOver;
    }

    void TaskController_OnButtonTaskCompletedPanelPressed ()
    {
        Debug.Log ("1111111111111");
        // Any task's pop-up raises this, so only a reached and unpaid target pays.
        if (!CheckIsTaskCompleted () || !IsNeedGiveTodayReward ())
            return;
        // Payment comes before the day is confirmed. IsNeedGiveTodayReward then blocks a second
        // payment that day.
        GiveReward ();
        PlayerPrefs.SetInt (taskName + EZ_Time.myDateTime.DayOfYear + "_confirmed",1);
    }

    void Start ()
    {
        currentTaskPanelParams = InitializeElementPanelParams (taskName);
    }

    void Update ()
    {
       
        if (!StaticParams.isGameOver) {
            timeSpend = timeSpend + Time.deltaTime;
        }
    }

    void MetOnButtonShowPanelPressed ()
    {
        RebuildPanel ();
    }

    void MetOnGameOver ()
    {
        SaveDay (taskName);
        if (CheckIsTaskCompleted()) {
        	TaskCompletedQueue ();
        }
    }


    bool CheckIsTaskCompleted ()
    {
        CalculateResult ();
        // targetTime is in minutes and timeSpend is in seconds. With targetTime 1, more than 60 s
        // of play is needed.
        if (timeSpend / 60 > targetTime) {
            return true;
        }
        return false;
    }

    bool IsNeedGiveTodayReward ()
    {
        if (PlayerPrefs.GetInt (taskName + EZ_Time.myDateTime.DayOfYear + "_confirmed") == 0) {
            return true;
        }
        return false;
    }

    void RebuildPanel ()
    {
        SaveDay (taskName);
        CalculateResult ();
        currentTaskPanelParams.textTaskDescription.text =Language.Translate(TextMessage.Play10min) ;

        if (timeSpend / 60 > targetTime) {
            currentTaskPanelParams.goImageTaskCompleted.SetActive (true);
            currentTaskPanelParams.textTextComment.text =Language.Translate(TextMessage.TaskCompleted) ;
        } else {
            switch (WhatIsTheDay (taskName)) {
            case DayChangeType.sameDay:
                // Minutes left are truncated: targetTime 1 with 30 s played gives (int)0.5, shown
                // as 0.
                currentTaskPanelParams.textTextComment.text =Language.Translate(TextMessage.left)+" "+ (int)(targetTime - timeSpend / 60) +" "+Language.Translate(TextMessage.min) ;
                break;
            case DayChangeType.nextDay:
                currentTaskPanelParams.textTextComment.text =Language.Translate(TextMessage.left)+" "+ (int)(targetTime - timeSpend / 60) +" "+Language.Translate(TextMessage.min) ;
                break;
            case DayChangeType.noInternet:
                currentTaskPanelParams.textTextComment.text =Language.Translate(TextMessage.noInternet);
                break;
            default:
                break;
            }
            
            currentTaskPanelParams.goImageTaskCompleted.SetActive (false);
        }
    }

    void CalculateResult ()
    {
        // A day with no stored value reads 0, so a new day starts from only the time played since
        // the last save.
        float cTime = PlayerPrefs.GetFloat (EZ_Time.myDateTime.DayOfYear + "_timePlay");
        // What is stored for today, plus what was played since the last save.
        timeSpend = cTime + (timeSpend - timeSaved);
        // Updating timeSaved here keeps the same seconds from being added twice. Stored 120, saved
        // 120 and spent 150 gives 150; on a new day with stored 0, the same figures give 30.
        timeSaved = timeSpend;
        PlayerPrefs.SetFloat (EZ_Time.myDateTime.DayOfYear + "_timePlay", timeSpend);
    }

    void TaskCompletedQueue ()
    {
        if (IsNeedGiveTodayReward ()) {
            TaskCompletedParams _TaskCompletedParams = new TaskCompletedParams (); 
            _TaskCompletedParams.textTask =Language.Translate(TextMessage.taskTimePlayCompletedText);
            _TaskCompletedParams.spriteCompletedTask = spriteTaskCompleted;
            // This task is queued through AddQueueCompletedParams rather than shown directly.
            TaskController.instance.AddQueueCompletedParams (_TaskCompletedParams);
        }
    }

    void GiveReward ()
    {
        // Only money changes here. The time needs no reset because each day uses its own key.
        PlayerPrefs.SetInt ("money", PlayerPrefs.GetInt ("money") + 400);
    }
}
