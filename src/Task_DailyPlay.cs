/*
 * Tracks a streak of consecutive play days in PlayerPrefs and pays 400 money once the streak
 * reaches targetDaysPodryad. CalculateResult updates the streak from the day type that
 * WhatIsTheDay reports. Both CheckIsTaskCompleted and RebuildPanel run it, so a plain check also
 * writes prefs. Four seconds after Start, a reached and unpaid streak opens the completed panel.
 * The panel's confirm event then marks the day confirmed and resets the streak through GiveReward.
 * The streak count is static and shared by every instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class Task_DailyPlay : TaskBase
{
    private string taskName = "TaskDayPlay";
    public static Task_DailyPlay instance;
    public TaskPanelParams currentTaskPanelParams;
    public Sprite spriteTaskCompleted;

    public int targetDaysPodryad = 5;
    public static int daysPlayPodryad;
    public int temp;

    void Awake ()
    {
        // instance keeps whichever object ran Awake last.
        instance = this;

        TaskController.OnButtonShowPanelPressed +=MetOnButtonShowPanelPressed;
        TaskController.OnButtonTaskCompletedPanelPressed +=TaskController_OnButtonTaskCompletedPanelPressed;
        Controller.OnGameOver += MetOnGameOver;
    }

    void TaskController_OnButtonTaskCompletedPanelPressed ()
    {
        Debug.Log ("1111111111111");
        // Any task's pop-up raises this, so only a reached and unpaid streak pays.
        if (!CheckIsTaskCompleted () || !IsNeedGiveTodayReward ())
            return;

        // Today's day-of-year is marked confirmed before paying, so IsNeedGiveTodayReward returns
        // false for the rest of that day.
        PlayerPrefs.SetInt (taskName + EZ_Time.myDateTime.DayOfYear + "_confirmed",1);
        GiveReward ();
    }



    void Start ()
    {
        currentTaskPanelParams = InitializeElementPanelParams (taskName);
        Invoke ("CheckIsTaskCompletedOnStart", 4);
    }

    void CheckIsTaskCompletedOnStart ()
    {
        if (CheckIsTaskCompleted ())
        {
            TaskCompletedQueue ();
        }
    }

    void MetOnButtonShowPanelPressed ()
    {
         RebuildPanel ();
    }

    void MetOnGameOver ()
    {
    }


    void CalculateResult ()
    {
        // A same-day or no-internet result only reloads the stored streak. Only a next-day result
        // changes it.
        switch (WhatIsTheDay (taskName)) {
        case DayChangeType.sameDay:
            daysPlayPodryad=PlayerPrefs.GetInt(taskName+"_dailyPlay_countdays");
            break;
        case DayChangeType.nextDay:
            int lastDay=PlayerPrefs.GetInt(taskName+"_dailyPlay_lastDay");
            Debug.Log("DayChangeType.nextDay  "+lastDay+1);
            // Consecutive means the stored last day is exactly yesterday. With last day 40 and
            // today 41, a streak of 3 becomes 4; if today is 43, the streak resets to 0.
            if(lastDay+1==EZ_Time.myDateTime.DayOfYear)
            {
                daysPlayPodryad=PlayerPrefs.GetInt(taskName+"_dailyPlay_countdays");
            daysPlayPodryad++;
            PlayerPrefs.SetInt(taskName+"_dailyPlay_countdays",daysPlayPodryad);
            PlayerPrefs.SetInt(taskName+"_dailyPlay_lastDay",EZ_Time.myDateTime.DayOfYear);
            }
            else
            {
                daysPlayPodryad=0;
                PlayerPrefs.SetInt(taskName+"_dailyPlay_countdays",0);
                PlayerPrefs.SetInt(taskName+"_dailyPlay_lastDay",EZ_Time.myDateTime.DayOfYear);
            }
             SaveDay (taskName);
            break;
        case DayChangeType.noInternet:
           daysPlayPodryad=PlayerPrefs.GetInt(taskName+"_dailyPlay_countdays");
            break;
        default:
            break;
        }

    }

    bool CheckIsTaskCompleted ()
    {
        CalculateResult ();
        // Exact equality: this is true only when the streak equals the target, e.g. 5 of 5.
        if (daysPlayPodryad ==targetDaysPodryad) {
            return true;
        }
        return false;
    }

    bool IsNeedGiveTodayReward ()
    {
        // A missing key reads as 0, so a day counts as unpaid until it is confirmed.
        if (PlayerPrefs.GetInt (taskName + EZ_Time.myDateTime.DayOfYear + "_confirmed") == 0) {
            return true;
        }
        return false;
    }

    void RebuildPanel ()
    {
        CalculateResult ();
        currentTaskPanelParams.textTaskDescription.text =Language.Translate(TextMessage.taskDayPlay_play5daysAndGetBonus) ;

        switch (WhatIsTheDay (taskName)) {
        case DayChangeType.sameDay:
            
            // Days left is the target minus the streak, e.g. 5 - 3 shows 2.
            currentTaskPanelParams.textTextComment.text =Language.Translate(TextMessage.taskDayPlay_DaysLeft)+" "+ (targetDaysPodryad- daysPlayPodryad);
            break;
        case DayChangeType.nextDay:
            currentTaskPanelParams.textTextComment.text =Language.Translate(TextMessage.taskDayPlay_DaysLeft)+" "+ (targetDaysPodryad- daysPlayPodryad);
            break;
        case DayChangeType.noInternet:
            currentTaskPanelParams.textTextComment.text =Language.Translate(TextMessage.noInternet);
            break;
        default:
            break;
        }

            
        // The completed marker is hidden on every rebuild, whatever the streak.
        currentTaskPanelParams.goImageTaskCompleted.SetActive (false);
    }

    void TaskCompletedQueue ()
    {
        // The panel is shown only while today is unconfirmed.
        if (IsNeedGiveTodayReward ()) {
            TaskCompletedParams _TaskCompletedParams = new TaskCompletedParams (); 
            _TaskCompletedParams.textTask =Language.Translate(TextMessage.taskDayPlay_TaskCompleted);
            _TaskCompletedParams.spriteCompletedTask = spriteTaskCompleted;
            TaskController.instance.ShowTaskCompletedPanel (_TaskCompletedParams);
        }
    }

    void GiveReward ()
    {
        PlayerPrefs.SetInt ("money", PlayerPrefs.GetInt ("money") + 400);
        // Paying resets the streak to 0 and stamps today as the last day, so counting restarts
        // from today.
        PlayerPrefs.SetInt(taskName+"_dailyPlay_countdays",0);
        PlayerPrefs.SetInt(taskName+"_dailyPlay_lastDay",EZ_Time.myDateTime.DayOfYear);
    }
}
