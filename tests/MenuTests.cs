/*
 * Drives the main menu, the map and the small game-scene scripts through Game's helpers. Each test
 * restarts the game, then feeds command lines through Game.Do or moves time with the host
 * directly. It checks objects found by name, money in PlayerPrefs, opened store links and console
 * output. The promo tests show that the 500 reward is paid once, whether it comes from the button
 * followed by a later menu start or from the promoted app being reported as installed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void PromoButtonOpensTheStoreAndPaysOnceOnTheNextStart()
    {
        Game.Start();
        Game.Do("click ButtonPromo");
        Assert.Contains("market://details?id=com.example.promo", Host.OpenedUrls);
        // The click only opens the store page, so money stays 0 until the menu starts again.
        Assert.Equal(0, Game.Money);
        // Reloading the menu and waiting briefly is when the reward lands: 0 becomes 500 and the
        // promo button is hidden.
        Game.Do("scene mainmenu", "wait 0.1");
        Assert.Equal(500, Game.Money);
        Assert.False(Game.Obj("ButtonPromo").activeSelf);
        // A third menu start plus another click still leaves 500, so the reward is never paid
        // twice.
        Game.Do("scene mainmenu", "wait 0.1", "click ButtonPromo");
        Assert.Equal(500, Game.Money);
    }

    [Fact]
    public void PromoPaysAndHidesOnceItsAppIsInstalled()
    {
        Game.Start();
        // Two seconds without the app keep the button visible; after the install, just over a
        // second of running pays 500 and hides it.
        Host.Run(2);
        Assert.True(Game.Obj("ButtonPromo").activeSelf);
        Host.InstallApp("com.example.promo");
        Host.Run(1.1f);
        Assert.Equal(500, Game.Money);
        Assert.False(Game.Obj("ButtonPromo").activeSelf);
    }

    [Fact]
    public void PromoCharacterPanelOpensTheStoreAndIsAllowedOnlyWhenInstalled()
    {
        Game.Start();
        // ButtonGetFree opens the promo panel and hides the character shop, the store button opens
        // the character app's page and brings the shop back, and ButtonClose hides the panel.
        Game.Do("click ButtonGetFree");
        Assert.True(Game.Obj("PanelPromoApp").activeSelf);
        Assert.False(Game.Obj("PanelShopPlayers").activeSelf);
        Game.Do("click ButtonOpenGPlay");
        Assert.Contains("market://details?id=com.example.promochar", Host.OpenedUrls);
        Assert.True(Game.Obj("PanelShopPlayers").activeSelf);
        Game.Do("click ButtonClose");
        Assert.False(Game.Obj("PanelPromoApp").activeSelf);

        PromoPlayer promo = Game.Get<PromoPlayer>("PromoPlayer");
        // The allowed check follows the install state at once: InstallApp flips it and hides
        // ButtonGetFree with no host step between.
        Assert.False(promo.CheckIsThisCharAllowedToUse());
        Assert.True(Game.Obj("ButtonGetFree").activeSelf);
        Host.InstallApp("com.example.promochar");
        Assert.True(promo.CheckIsThisCharAllowedToUse());
        Assert.False(Game.Obj("ButtonGetFree").activeSelf);
    }

    [Fact]
    public void MenuKeepsOneVillageAndOneAnalyticsManager()
    {
        Game.Start();
        // Going to the map and back to the menu twice must not duplicate the village or the
        // analytics manager, and no preloader may remain.
        Game.Do("scene map", "scene mainmenu", "scene mainmenu", "wait 0.1");
        Game.Near(new Vector3(-70.9f, 26.52f, 38.5f), Object.FindObjectsOfType<VillageController>().Single().transform.position);
        Assert.Single(Object.FindObjectsOfType<ManagerGoogle>());
        Assert.Empty(Object.FindObjectsOfType<Preloader>());
        Assert.Equal(0.1f, Game.Get<Animator>("CameraVillage").speed);
        Game.Do("scene mainmenu", "wait 0.1");
        Vector3 toPlayer = Game.Position("player0") - Game.Position("CameraVillage2");
        // CameraVillage2 must look straight at player0: the unit vector from camera to player has
        // to equal the camera's forward.
        Game.Near(toPlayer / (float)System.Math.Sqrt(toPlayer.sqrMagnitude), Game.Obj("CameraVillage2").transform.forward);
    }

    [Fact]
    public void MapCentresOnTheNextLevelAndATapLoadsIt()
    {
        Game.Start("map");
        // Opened directly, the map centres its camera on the next level at z -10, selects Level2,
        // shows the key count and logs the screen.
        Assert.Equal(new Vector3(3, 2, -10), Game.Position("Main Camera"));
        Assert.Same(Game.Get<LevelItem>("Level2"), mapSceneController.currentSelectedLevel);
        Assert.Equal("Keys: 0 of 100", Game.Text("TextKeys"));
        Assert.Contains("Analytics: Map", Game.Output.ToString());
        // A tap plays Level2's MapPoint animation, and the game scene is loaded only after a
        // further 0.6 s.
        Game.Do("tap 540 960");
        Assert.Equal("MapPoint", Game.Get<Animator>("Level2").state);
        Game.Do("wait 0.6");
        Assert.Equal("game", Application.loadedLevelName);
    }

    [Fact]
    public void MapDragLoadsNothingAndTheMenuButtonGoesBack()
    {
        Game.Start("map");
        // Press at x 540 and release at x 840, a 300-pixel drag, so a full second later the map is
        // still loaded.
        Host.SetMouse(new Vector3(540, 960, 0), true);
        Host.Step();
        Host.SetMouse(new Vector3(840, 960, 0), false);
        Game.Do("wait 1");
        Assert.Equal("map", Application.loadedLevelName);
        Game.Do("click ButtonGoToMainMenu", "wait 0.6");
        Assert.Equal("mainmenu", Application.loadedLevelName);
        // A level without an animator loads all the same.
        Game.Do("scene map");
        // Level2 loses its animator, and a step lets the destroy take effect before the tap.
        Object.Destroy(Game.Get<Animator>("Level2"));
        Host.Step();
        Game.Do("tap 540 960", "wait 0.6");
        Assert.Equal("game", Application.loadedLevelName);
    }

    [Fact]
    public void CamerasFollowLookAndBillboardsFaceTheCamera()
    {
        Game.Start("game");
        // Forward speed 0 keeps the player still, so after a second the cameras sit at fixed
        // offsets: main 3 up and 5 back, follow 1 up and 6 back.
        Game.Get<PlayerMoveVer3>("Player").speedMoveForvard = 0;
        Host.Run(1);
        Vector3 player = Game.Position("Player");
        Game.Near(player + new Vector3(0, 3, -5), Game.Position("Main Camera"));
        Game.Near(player + new Vector3(0, 1, -6), Game.Position("CameraFollow"));
        // The billboard turns 180 degrees about y to face the camera behind it.
        Assert.Equal(180, Game.Obj("Billboard").transform.localEulerAngles.y, 2);
        Assert.True(Game.Get<Renderer>("Billboard").enabled);

        Game.Do("mouse 2 10");
        // A mouse move of 2 and 10 must leave the look object at angles 300 and 30.
        Game.Near(new Vector3(300, 30, 0), Game.Obj("MouseLook").transform.localEulerAngles);

        Game.Obj("Main Camera").transform.position = new Vector3(0, 3, 30);
        Host.Step();
        // With the main camera moved ahead to z 30, one step is enough to switch the billboard's
        // renderer off.
        Assert.False(Game.Get<Renderer>("Billboard").enabled);
    }

    [Fact]
    public void SmallSceneScriptsFogSpinRespawnAndJump()
    {
        Game.Start("game");
        Assert.Equal(new Color(0.5f, 0.6f, 0.7f, 1), RenderSettings.fogColor);
        Transform candy = Game.Obj("Coin1").transform.Cast<Transform>().Single();
        float turned = candy.localEulerAngles.y;
        Host.Run(0.5f);
        // The candy's y angle grows by 45 over half a second, which is 90 degrees a second.
        Assert.Equal(turned + 45, candy.localEulerAngles.y, 2);
        Game.Obj("Spawner").transform.position = new Vector3(0, -11, 0);
        Host.Step();
        // A spawner that has fallen to y -11 is put back at 0, 5, 0 after one step.
        Assert.Equal(new Vector3(0, 5, 0), Game.Position("Spawner"));
        Game.Do("touch Player LevelJump");
        Assert.Equal("map", Application.loadedLevelName);
    }
}
