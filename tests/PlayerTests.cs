/*
 * Checks the runner's lane moves, jumps, rolls and crashes, then its timed power-ups, all in the
 * game scene. The static properties look up the player, its movement script and its animator state
 * again on every use, because each test's Game.Start builds a new scene. Swipes, touches and waits
 * go through Game.Do, while Host.Run moves time forward so that timed components can expire.
 * Results are read from the rigidbody, PlayerPrefs, StaticParams and the console.
 */
using UnityEngine;
using Xunit;

public class PlayerTests
{
    static GameObject player => Game.Obj("Player");
    static PlayerMoveVer3 move => player.GetComponent<PlayerMoveVer3>();
    static string State => player.GetComponent<Animator>().state;

    [Fact]
    public void RunsForwardAndChangesLane()
    {
        Game.Start("game");
        float z = player.transform.position.z;
        Host.Run(1);
        // At the normal forward speed of 20 a second, one second adds 20 to z.
        Assert.Equal(z + 20, player.transform.position.z, 1);
        // A 100-pixel swipe right moves one lane to x 1.4, plays JumpRight and writes the slide
        // sound.
        Game.Do("swipe 100 0", "wait 2");
        Assert.Equal(1.4f, player.transform.position.x, 2);
        Assert.Equal("JumpRight", State);
        Assert.Contains("sound: slide", Game.Output.ToString());
    }

    [Fact]
    public void LanesStopAtTheRoadsEdgesAndShortDragsDoNothing()
    {
        Game.Start("game");
        // A 15-pixel drag is too short to count, so the wanted x stays 0.
        Game.Do("swipe 15 0");
        Assert.Equal(0, move.wantedPosition.x);
        // Two right swipes stop at the right edge of 1.4, and three left swipes from there stop at
        // -1.4, so the lanes are -1.4, 0 and 1.4.
        Game.Do("swipe 100 0", "swipe 100 0");
        Assert.Equal(1.4f, move.wantedPosition.x, 3);
        Game.Do("swipe -100 0", "swipe -100 0", "swipe -100 0");
        Assert.Equal(-1.4f, move.wantedPosition.x, 3);
        Assert.Equal("JumpLeft", State);
    }

    [Fact]
    public void JumpsOnceUntilTheGroundAndRolls()
    {
        Game.Start("game");
        Rigidbody body = player.GetComponent<Rigidbody>();
        // An upward swipe sets vertical speed 6.5; with that speed cleared, a second swipe in the
        // air does nothing until touching Terrain grounds the player.
        Game.Do("swipe 10 100");
        Assert.Equal(6.5f, body.velocity.y);
        Assert.Equal("JumpStart", State);
        body.velocity = Vector3.zero;
        Game.Do("swipe 10 100");
        Assert.Equal(0, body.velocity.y);
        Game.Do("touch Player Terrain", "swipe 10 100");
        Assert.Equal(6.5f, body.velocity.y);
        // A downward swipe during the jump starts the roll and leaves 0.5 of upward speed.
        Game.Do("swipe 10 -100");
        Assert.Equal("Roll", State);
        Assert.Equal(0.5f, body.velocity.y, 3);
    }

    [Fact]
    public void HittingAnObstacleEndsTheGame()
    {
        Game.Start("game");
        // A completed task queued before the crash is shown on game over, together with the fall,
        // the hit sound and today's game count of 1.
        TaskController.instance.AddQueueCompletedParams(new TaskCompletedParams { textTask = "queued" });
        Game.Do("touch Player Obstacle1");
        Assert.True(StaticParams.isGameOver);
        Assert.Equal("fallToBack", State);
        Assert.Contains("sound: hit", Game.Output.ToString());
        // The games-played counter's key starts with today's day of the year.
        Assert.Equal(1, PlayerPrefs.GetInt(EZ_Time.myDateTime.DayOfYear + "TaskCountPlaytodayGames"));
        Assert.True(Game.Obj("PanelTaskCompleted").activeSelf);
        Assert.Equal("queued", Game.Text("TextTaskCompleted"));
        float z = player.transform.position.z;
        Host.Run(1);
        // After the game is over, a further second of running leaves z unchanged.
        Assert.Equal(z, player.transform.position.z);
    }

    [Fact]
    public void ReviveStandsUpAndClearsTheObstaclesAround()
    {
        Game.Start("game");
        // Starting Alive after a crash plays the stand-up, and 1.55 s later the run is back.
        Game.Do("touch Player Obstacle1", "start Player Alive");
        Assert.Equal("standUpFromBack", State);
        Host.Run(1.55f);
        Assert.False(StaticParams.isGameOver);
        Assert.Equal("Run", State);
        // While the revive lasts, an obstacle touched is hidden into the section's list instead of
        // ending the game; 0.3 s later the revive component and its sphere collider are gone.
        Game.Do("touch Player Obstacle2");
        Assert.False(Game.Obj("Obstacle2").activeSelf);
        Assert.Contains(Game.Obj("Obstacle2"), Game.Get<Track>("section").list_hiddenElements);
        Assert.False(StaticParams.isGameOver);
        Host.Run(0.3f);
        Assert.Null(player.GetComponent<OnPlayerAlive>());
        Assert.Null(player.GetComponent<SphereCollider>());
    }

    [Fact]
    public void ShieldMakesThePlayerInvulnerableForItsTime()
    {
        Game.Start("game");
        // A shield pickup plays its sound, sets god and attaches a shield clone, so obstacles hit
        // meanwhile are only hidden.
        Game.Do("touch Player shield", "wait 0.1");
        Assert.Contains("sound: shield", Game.Output.ToString());
        Assert.True(move.god);
        Assert.NotNull(player.transform.Find("shield(Clone)"));
        Game.Do("touch Player Obstacle1");
        Assert.False(StaticParams.isGameOver);
        Assert.False(Game.Obj("Obstacle1").activeSelf);
        Object.Instantiate(Resources.Load<GameObject>("RoadElements/shield")).name = "shield2";
        // A second shield still keeps god 9 s after it was taken, and 7.5 s more remove the
        // effect, the component and the clone.
        Game.Do("touch Player shield2", "wait 9");
        Assert.True(move.god);
        Host.Run(7.5f);
        Assert.False(move.god);
        Assert.Null(player.GetComponent<OnPlayerShield>());
        Assert.Null(player.transform.Find("shield(Clone)"));
    }

    [Fact]
    public void TurboSpeedsUpThenFallsBack()
    {
        Game.Start("game");
        // The saved shield value of 12 is set before the pickups, so this shield outlasts the
        // turbo.
        PlayerPrefs.SetInt("shield", 12);
        Game.Do("touch Player shield", "touch Player turbo", "wait 3");
        Assert.Contains("sound: getitem", Game.Output.ToString());
        // During the turbo, speed doubles from 20 to 40, score triples and god is set.
        Assert.Equal(40, move.speedMoveForvard);
        Assert.Equal(3, StaticParams.scoreMultiplyer);
        Assert.True(move.god);
        Assert.Equal(5, PlayerPrefs.GetInt("turbo"));
        // Just over four more seconds end the turbo: speed is back to 20, the multiplier is 1 and
        // the component is gone.
        Host.Run(4.1f);
        Assert.Equal(20, move.speedMoveForvard);
        Assert.Equal(1, StaticParams.scoreMultiplyer);
        Assert.Null(player.GetComponent<OnPlayerTurbo>());
        // The shield outlasts the turbo, and a turbo outlasts the next shield.
        Assert.True(move.god);
        Host.Run(5);
        Assert.False(move.god);
        // With a shield value of 1, a turbo taken right after the shield keeps god beyond the
        // short shield.
        PlayerPrefs.SetInt("shield", 1);
        foreach (string bonus in new[] { "shield", "turbo" })
            Object.Instantiate(Resources.Load<GameObject>("RoadElements/" + bonus)).name = bonus + "2";
        Game.Do("touch Player shield2", "touch Player turbo2", "wait 2");
        Assert.True(move.god);
        Host.Run(6);
        Assert.False(move.god);
    }

    [Fact]
    public void CoinsAndScoreDoubleForTheirTime()
    {
        Game.Start("game");
        // A ScoreX2 value of 3 ends score doubling within 3.1 s, while coin doubling lasts until
        // the further 5 s.
        PlayerPrefs.SetInt("ScoreX2", 3);
        player.AddComponent<OnPlayerCoinsX2>();
        player.AddComponent<OnPlayerScoreX2>();
        Host.Step();
        Assert.Equal(2, StaticParams.coinsMultiplyer);
        Assert.Equal(2, StaticParams.scoreMultiplyer);
        Host.Run(3.1f);
        Assert.Equal(2, StaticParams.coinsMultiplyer);
        Assert.Equal(1, StaticParams.scoreMultiplyer);
        Host.Run(5);
        Assert.Equal(1, StaticParams.coinsMultiplyer);
    }
}
