/*
 * Covers the daily tasks for games played, crystals found, days in a row and minutes played, along
 * with their panel texts, the completed pop-up queue and the 400 they pay. The clock is
 * EZ_Time.myDateTime, which tests set to a fixed day or reset to default to get the no-internet
 * case. Counters live in PlayerPrefs, under keys that carry the day of the year or a task name.
 * Pop-ups confirmed for one task must not pay or reset another.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TaskTests
{
    /// <summary>
    /// A fixed clock value, so the day-of-year keys and the streak arithmetic are the same on every
    /// run.
    /// </summary>
    static readonly System.DateTime day = new System.DateTime(2026, 3, 10);

    static bool PopUpShown => Game.Obj("PanelTaskCompleted").activeSelf;

    /// <summary>
    /// Starts the menu, fixes the clock and saves a streak of the given length whose last played
    /// day is the day before, so that today's check extends it by one.
    /// </summary>
    static void StartWithStreakUntilYesterday(int days)
    {
        Game.Start();
        EZ_Time.myDateTime = day;
        PlayerPrefs.SetInt("TaskDayPlay_dailyPlay_lastDay", day.DayOfYear - 1);
        PlayerPrefs.SetInt("TaskDayPlay_dailyPlay_countdays", days);
    }

    [Fact]
    public void TasksPanelShowsTodayAndPopUpsComeOneAfterAnother()
    {
        Game.Start("game");
        Game.Do("click ButtonShowTasks");
        Assert.True(Game.Obj("PanelTasks").activeSelf);
        // The panel header is today's long date, and each row shows its goal.
        Assert.Equal(EZ_Time.myDateTime.Date.ToLongDateString(), Game.Text("TextHeader"));
        Assert.Equal("Play 20 games", Game.Text("TaskCountPlay", "TextTask"));
        Assert.Equal("Collect 5 crystals", Game.Text("TaskCrystals", "TextTask"));
        Assert.Equal("Play 5 days in a row and get a bonus", Game.Text("TaskDayPlay", "TextTask"));
        Assert.Equal("Play 10 minutes", Game.Text("TaskTimePlay", "TextTask"));
        Game.Do("click PanelTasksBack");
        Assert.False(Game.Obj("PanelTasks").activeSelf);

        // Two pop-ups are queued: the first appears on game over and survives a step, and
        // confirming it hides it until the next step shows the second.
        TaskController.instance.AddQueueCompletedParams(new TaskCompletedParams { textTask = "first" });
        TaskController.instance.AddQueueCompletedParams(new TaskCompletedParams { textTask = "second" });
        Game.Do("touch Player Obstacle1");
        Assert.Equal("first", Game.Text("TextTaskCompleted"));
        Host.Step();
        Assert.Equal("first", Game.Text("TextTaskCompleted"));
        Game.Do("click ButtonConfirm");
        Assert.False(PopUpShown);
        Host.Step();
        Assert.True(PopUpShown);
        Assert.Equal("second", Game.Text("TextTaskCompleted"));
    }

    [Fact]
    public void TwentyGamesADayEarnTheRewardOnce()
    {
        Game.Start("game");
        EZ_Time.myDateTime = day;
        // 19 game overs on the fixed day leave one game to go and show no pop-up.
        for (int i = 0; i < 19; i++) Controller.instance.GameOver();
        Game.Do("click ButtonShowTasks");
        Assert.Equal("Games left: 1", Game.Text("TaskCountPlay", "TextComment"));
        Assert.False(PopUpShown);
        // Another task's pop-up, confirmed before the target, pays nothing.
        Game.Do("send Task_Crystals AddQueueCrystalFound");
        TaskController.instance.OnGameoverCheckCompletedTasks();
        Game.Do("click ButtonPanelTaskConfirm");
        Assert.Equal(0, Game.Money);
        // The twentieth game completes the task and confirming pays 400; a twenty-first game on
        // the same day shows nothing new.
        Controller.instance.GameOver();
        Assert.Equal("Task completed: 20 games played!", Game.Text("TextTaskCompleted"));
        Game.Do("click ButtonPanelTaskConfirm");
        Assert.Equal(400, Game.Money);
        Controller.instance.GameOver();
        Assert.False(PopUpShown);
        Game.Do("click ButtonShowTasks");
        Assert.Equal("Task completed!", Game.Text("TaskCountPlay", "TextComment"));
        Assert.True(Game.Child("TaskCountPlay", "ImageTaskCompleted").activeSelf);
        // On the next day the count starts again at 20.
        EZ_Time.myDateTime = day.AddDays(1);
        Game.Do("click ButtonShowTasks");
        Assert.Equal("Games left: 20", Game.Text("TaskCountPlay", "TextComment"));
    }

    [Fact]
    public void OneCrystalADayDropsAndIsCounted()
    {
        Game.Start("game");
        // The first drop places the crystal, which is gone after a game over and a step, and the
        // next drop places one again.
        Game.Do("send section DropBonus");
        Assert.Equal("Crystal(Clone)", Task_Crystals.instance.goCrystalOnScene.name);
        Controller.instance.GameOver();
        Host.Step();
        Assert.False(Task_Crystals.instance.goCrystalOnScene);
        Game.Do("send section DropBonus");
        Assert.NotNull(Task_Crystals.instance.goCrystalOnScene);

        // Once today's crystal is marked as taken, a drop adds a single ordinary bonus, and the
        // queued crystal pop-up shows on game over.
        Game.Do("send Task_Crystals SaveTodayCrystalTaken", "send Task_Crystals AddQueueCrystalFound", "send section DropBonus");
        Assert.Single(Controller.instance.list_BonusesOnScene);
        Controller.instance.GameOver();
        Assert.Equal("You found a crystal!", Game.Text("TextTaskCompleted"));

        Game.Do("click ButtonShowTasks");
        Task_Crystals task = Task_Crystals.instance;
        // With one crystal found, the first mark gets the found sprite and the second the
        // not-found one.
        Assert.Same(task.spriteCrystalActual, Game.Child("TaskCrystals", "Level_1").GetComponent<Image>().overrideSprite);
        Assert.Same(task.spriteCrystalNotActual, Game.Child("TaskCrystals", "Level_2").GetComponent<Image>().overrideSprite);
        Assert.Equal("Crystal found today, next one tomorrow", Game.Text("TaskCrystals", "TextComment"));
        Assert.False(Game.Child("TaskCrystals", "ImageTaskCompleted").activeSelf);
        // With 5 crystals counted, the task shows as complete and no further crystal may drop.
        PlayerPrefs.SetInt("CountCrystals", 5);
        Game.Do("click ButtonShowTasks");
        Assert.True(Game.Child("TaskCrystals", "ImageTaskCompleted").activeSelf);
        Assert.False(task.IsAllowedDropCrystal());
    }

    [Fact]
    public void FiveDaysInARowShowTheRewardAtStart()
    {
        // Four days up to yesterday plus today make five; the reward pop-up shows between 3.9 and
        // 4.1 s after start, pays 400 and resets the count to 0.
        StartWithStreakUntilYesterday(4);
        Host.Run(3.9f);
        Assert.False(PopUpShown);
        Host.Run(0.2f);
        Assert.True(PopUpShown);
        Assert.Equal("Task completed: 5 days in a row!", Game.Text("TextTaskCompleted"));
        Game.Do("click ButtonPanelTaskConfirm");
        Assert.Equal(400, Game.Money);
        Assert.Equal(0, PlayerPrefs.GetInt("TaskDayPlay_dailyPlay_countdays"));
    }

    [Fact]
    public void StreakGrowsDayByDayAndResetsAfterAGap()
    {
        StartWithStreakUntilYesterday(2);
        Game.Do("click ButtonShowTasks");
        // Two days up to yesterday plus today leave 2; the next day leaves 1.
        Assert.Equal("Days left: 2", Game.Text("TaskDayPlay", "TextComment"));
        // Another task's pop-up, confirmed while the streak builds, neither pays nor resets it.
        Game.Do("send Task_Crystals AddQueueCrystalFound");
        TaskController.instance.OnGameoverCheckCompletedTasks();
        Game.Do("click ButtonPanelTaskConfirm", "click ButtonShowTasks");
        Assert.Equal(0, Game.Money);
        Assert.Equal("Days left: 2", Game.Text("TaskDayPlay", "TextComment"));
        EZ_Time.myDateTime = day.AddDays(1);
        Game.Do("click ButtonShowTasks");
        Assert.Equal("Days left: 1", Game.Text("TaskDayPlay", "TextComment"));
        EZ_Time.myDateTime = day.AddDays(3);
        Game.Do("click ButtonShowTasks");
        // Three days after the fixed day is a gap, so the streak restarts with 5 left; with no
        // clock both rows show the no-internet text.
        Assert.Equal("Days left: 5", Game.Text("TaskDayPlay", "TextComment"));
        EZ_Time.myDateTime = default;
        Game.Do("click ButtonShowTasks");
        Assert.Equal("No internet connection", Game.Text("TaskDayPlay", "TextComment"));
        Assert.Equal("No internet connection", Game.Text("TaskCountPlay", "TextComment"));
    }

    [Fact]
    public void TaskDaysAreSameNextOrUnknownWithoutAClock()
    {
        Game.Start();
        TaskBase task = Task_CountPlay.instance;
        EZ_Time.myDateTime = default;
        // A default clock reads as no internet, and an unsaved key reads as next day; after
        // SaveDay it reads same day, and a day later next day again.
        Assert.Equal(DayChangeType.noInternet, task.WhatIsTheDay("T"));
        EZ_Time.myDateTime = day;
        Assert.Equal(DayChangeType.nextDay, task.WhatIsTheDay("T"));
        task.SaveDay("T");
        Assert.Equal(DayChangeType.sameDay, task.WhatIsTheDay("T"));
        EZ_Time.myDateTime = day.AddDays(1);
        Assert.Equal(DayChangeType.nextDay, task.WhatIsTheDay("T"));
    }

    [Fact]
    public void PlayTimeAddsUpWhileRunningAndPaysPastTheTarget()
    {
        Game.Start("game");
        EZ_Time.myDateTime = day;
        string key = day.DayOfYear + "_timePlay";
        // Played earlier today.
        PlayerPrefs.SetFloat(key, 590);
        Host.Run(3);
        Game.Do("click ButtonShowTasks_InGame", "click ButtonShowTasks_InGame", "click ButtonShowTasks_InGame");
        Assert.Equal(593, PlayerPrefs.GetFloat(key), 0);
        Assert.Equal("Left 0 min", Game.Text("TaskTimePlay", "TextComment"));
        // A crash below the target shows no pop-up, and the 10 s after it add no time.
        Game.Do("touch Player Obstacle1");
        Assert.False(PopUpShown);
        Host.Run(10);
        Game.Do("click ButtonShowTasks_InGame");
        Assert.Equal(593, PlayerPrefs.GetFloat(key), 0);
        Game.Do("scene game");
        // A fresh run of 8 s passes 600, so the next game over shows the ten-minute pop-up, and
        // confirming pays 400.
        Host.Run(8);
        Controller.instance.GameOver();
        Assert.Equal("Task completed: 10 minutes played!", Game.Text("TextTaskCompleted"));
        Game.Do("click ButtonPanelTaskConfirm");
        Assert.Equal(400, Game.Money);
    }
}
