/*
 * Register creates every prefab, each reachable through Resources.Load by its path, and names the
 * three scene builders; it must run before the first scene load. A builder runs when its scene
 * loads and creates fresh objects through Obj, which puts each at local (0, 0, z) under an
 * optional parent with an optional tag; the builder then fills the scripts' public fields. Awake
 * is held until a builder returns, so a script that looks up objects by tag or name in Awake finds
 * the whole scene. Names given here must match the names that scripts and Program look for.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// Builds the prefabs and scenes as the Unity inspector would fill them (art left out).
public static class Scenes
{
    /// <summary>
    /// Each name gets both a shop element and a shop item of that name in the main menu, in this
    /// order.
    /// </summary>
    static readonly string[] bonuses = { "CoinsX2", "ScoreX2", "shield", "turbo" };

    public static void Register()
    {
        Host.NewPrefab("GoogleManager").AddComponent<ManagerGoogle>();
        // Made before Village, which loads "Crystal" through Resources.Load; if it were made
        // later, that load would give null.
        Host.NewPrefab("Crystal").tag = "Bonus";
        Village();
        for (int i = 0; i < 2; i++)
        {
            GameObject candy = Host.NewPrefab("Candies/candy" + i);
            candy.tag = "Coin";
            candy.AddComponent<OnBonusCoin>();
            candy.AddComponent<RotateObject>().axisSpeed = new Vector3(0, 90, 0);
        }
        GameObject shield = Host.NewPrefab("RoadElements/shield");
        shield.AddComponent<OnBonusShield>().goEffectSource = Host.NewPrefab("Effects/shield");
        GameObject turbo = Host.NewPrefab("RoadElements/turbo");
        turbo.AddComponent<OnBonusTurbo>().goSourceEffectTurboFront = Host.NewPrefab("Effects/turbo");
        // Trigger colliders, so Host.Contact with the player sends OnTriggerEnter to both sides
        // instead of OnCollisionEnter.
        foreach (GameObject b in new[] { shield, turbo })
            b.AddComponent<SphereCollider>().isTrigger = true;
        // The four road bonuses get shop data with y 0 and three levels; prices and values pair up
        // index for index.
        foreach (GameObject b in new[] { shield, turbo, Host.NewPrefab("RoadElements/CoinsX2"), Host.NewPrefab("RoadElements/ScoreX2") })
            ForShop(b, 0, new[] { 100, 200, 300 }, new[] { 10, 12, 15 });
        Host.NewPrefab("RoadElements/3D_PickItem");

        // Application.LoadLevel("game") runs Game; a name not registered here only logs a message.
        Host.RegisterScene("mainmenu", MainMenu);
        Host.RegisterScene("game", Game);
        Host.RegisterScene("map", Map);
    }

    static GameObject Obj(string name, GameObject parent = null, string tag = null, float z = 0)
    {
        GameObject go = new GameObject(name);
        // The parent is set before localPosition, so z is measured from the parent.
        if (parent) go.transform.parent = parent.transform;
        if (tag != null) go.tag = tag;
        go.transform.localPosition = new Vector3(0, 0, z);
        return go;
    }

    static T Obj<T>(string name, GameObject parent = null, string tag = null, float z = 0) where T : Component
    {
        return Obj(name, parent, tag, z).AddComponent<T>();
    }

    static void Levels(GameObject parent, int count)
    {
        for (int i = 1; i <= count; i++) Obj<Image>("Level_" + i, parent);
    }

    static void ForShop(GameObject go, float y, int[] prices, int[] values)
    {
        OnBonusForShop shop = go.AddComponent<OnBonusForShop>();
        shop.YposInShop = y;
        shop.prices = prices;
        shop.valuesToAdd = values;
    }

    static Sprite NewSprite(string name)
    {
        Sprite s = new Sprite();
        s.name = name;
        return s;
    }

    static void Sound()
    {
        GameObject go = Obj("SoundEffectsController");
        go.AddComponent<AudioSource>();
        // Clips go in AuType order (shield, getitem, slide, hit) because Play_ByType picks
        // clips[(int)type]. MainMenu and Game each build their own controller.
        go.AddComponent<SoundEffectsController>().clips = new[] { new AudioClip("shield"), new AudioClip("getitem"), new AudioClip("slide"), new AudioClip("hit") };
    }

    static void Village()
    {
        // Village is a prefab, so it and every child built under it are assets, never woken or
        // found until a copy is instantiated.
        GameObject v = Host.NewPrefab("Village");
        v.AddComponent<VillageController>();
        Obj<Animator>("CameraVillage", v);
        Obj("CameraVillage2", v);
        Obj<EZ_Time>("EZ_Time", v);
        Obj<TaskController>("TaskController", v);
        Obj<Task_CountPlay>("Task_CountPlay", v).spriteTaskCompleted = NewSprite("TaskCountPlayCompleted");
        Task_Crystals crystals = Obj<Task_Crystals>("Task_Crystals", v);
        crystals.sourceCrystal = Resources.Load<GameObject>("Crystal");
        crystals.spriteCrystalActual = NewSprite("CrystalActual");
        crystals.spriteCrystalNotActual = NewSprite("CrystalNotActual");
        crystals.spriteTaskCompleted = NewSprite("TaskCrystalsCompleted");
        Obj<Task_DailyPlay>("Task_DailyPlay", v);
        Obj<Task_TimePlay>("Task_TimePlay", v).targetTime = 10;

        GameObject panel = Obj("PanelTasks", v);
        // Four task rows, each with five level images, two texts and a completion image.
        foreach (string task in new[] { "TaskCountPlay", "TaskCrystals", "TaskDayPlay", "TaskTimePlay" })
        {
            GameObject row = Obj(task, panel);
            Levels(row, 5);
            Obj<Text>("TextTask", row);
            Obj<Text>("TextComment", row);
            Obj<Image>("ImageTaskCompleted", row);
        }
        // Deactivated after its rows are built, so the panel and all its rows start hidden; the
        // completed panel below follows the same order.
        panel.SetActive(false);

        GameObject done = Obj("PanelTaskCompleted", v);
        Obj<Text>("TextTaskCompleted", done);
        Obj<Image>("ImageTaskCompleted", done).gameObject.SetActive(false);
        Obj<Button>("ButtonConfirm", done);
        Obj<Button>("ButtonPanelTaskConfirm", done);
        done.SetActive(false);

        Obj<Button>("ButtonShowTasks", v);
        Obj<Button>("ButtonShowTasks_InGame", v);
        Obj<Button>("PanelTasksBack", v);
        Obj<Text>("TextHeader", v);
    }

    static void MainMenu()
    {
        ShopControllerPlayers players = Obj<ShopControllerPlayers>("ShopControllerPlayers");
        for (int i = 0; i < 2; i++)
        {
            // Only player0 carries the Player tag. Both players go into list_Players in index
            // order, each with body, hair and tail renderers that share one Standard shader.
            GameObject player = Obj("player" + i, null, i == 0 ? "Player" : null);
            foreach (string part in new[] { "body", "hair", "tail" })
                Obj<SkinnedMeshRenderer>(part, player).material = new Material(Shader.Find("Standard"));
            players.list_Players.Add(player);
        }
        Obj<Preloader>("Preloader");
        Sound();

        GameObject shopUI = Obj("PanelShopBonuses");
        foreach (string name in new[] { "ButtonNext_bonuses", "ButtonPrev_bonuses", "ButtonBuy_bonuses" }) Obj<Button>(name, shopUI);
        Obj<Text>("TextPrice_bonuses", shopUI);
        Obj<Text>("TextMoney_bonuses", shopUI);
        // Slider spacing of 5. list_Bonuses and list_bonusesNames receive the bonuses in the same
        // order, so their indices match.
        ShopControllerBonuses slider = Obj<ShopControllerBonuses>("ShopControllerBonuses");
        slider.distanceBetween = 5;
        ShopControllerBonusesLlider list = Obj<ShopControllerBonusesLlider>("ShopControllerBonusesLlider");
        foreach (string b in bonuses)
        {
            GameObject element = Obj("ShopElement_" + b, shopUI);
            Levels(element, 3);
            Obj<Text>("Text", Obj<Button>("ButtonBuy_" + b, element).gameObject);
            GameObject item = Obj(b);
            // The menu items differ from the road prefabs: they have y 1 and four entries led by a
            // 0, so price index 2 here (200) equals index 1 there.
            ForShop(item, 1, new[] { 0, 100, 200, 300 }, new[] { 0, 10, 12, 15 });
            slider.list_Bonuses.Add(item);
            list.list_bonusesNames.Add(b);
        }

        GameObject colors = Obj("PanelColorChanger");
        foreach (string name in new[] { "ButtonBody", "ButtonHead", "ButtonBack" }) Obj<Button>(name, colors);
        // Program's pick command looks this object up by exactly this name.
        Obj<ColorPicker>("Picker 2.0", colors);
        Obj<ColorWorker>("ColorWorker");

        GameObject promoButton = Obj("ButtonPromo");
        promoButton.AddComponent<Button>();
        Promo promo = promoButton.AddComponent<Promo>();
        promo.bundleID = "com.example.promo";
        promo.rewardedValue = 500;

        PromoPlayer promoPlayer = Obj<PromoPlayer>("PromoPlayer");
        promoPlayer.bundleID = "com.example.promochar";
        // Each name stored here is also given to an object built below: ButtonGetFree at the root,
        // and ButtonOpenGPlay and ButtonClose under PanelPromoApp.
        promoPlayer.rewardedValue = 0;
        promoPlayer.buttonGetFreeName = "ButtonGetFree";
        promoPlayer.promoPanelName = "PanelPromoApp";
        promoPlayer.buttonOpenGPlayName = "ButtonOpenGPlay";
        promoPlayer.buttonCloseName = "ButtonClose";
        Obj<Button>("ButtonGetFree");
        GameObject promoPanel = Obj("PanelPromoApp");
        Obj<Button>("ButtonOpenGPlay", promoPanel);
        Obj<Button>("ButtonClose", promoPanel);
        Obj("PanelShopPlayers");
    }

    static void Game()
    {
        StaticParams staticParams = Obj<StaticParams>("StaticParams");
        // Loaded from prefabs made in Register; Resources.Load gives null for any path not
        // registered there.
        staticParams.list_Candies.Add(Resources.Load<GameObject>("Candies/candy0"));
        staticParams.list_Candies.Add(Resources.Load<GameObject>("Candies/candy1"));
        staticParams.list_Bonuses.Add(Resources.Load<GameObject>("RoadElements/shield"));
        staticParams.list_Bonuses.Add(Resources.Load<GameObject>("RoadElements/turbo"));
        Obj<Controller>("Controller");
        Sound();

        // Tagged Player, because StaticParams.Awake looks it up by tag; since Awake is held, that
        // lookup runs after this object exists.
        GameObject player = Obj("Player", null, "Player");
        PlayerMoveVer3 move = player.AddComponent<PlayerMoveVer3>();
        move.speedMoveForvard = 20;
        move.stepDistance = 1.4f;
        move.maxLeftRoad = -1;
        move.maxRightRoad = 1;
        player.AddComponent<Animator>();
        player.AddComponent<Rigidbody>();
        player.AddComponent<BoxCollider>();

        // Tagged MainCamera and enabled, which is what Camera.main looks for.
        GameObject cam = Obj("Main Camera", null, "MainCamera");
        cam.AddComponent<Camera>();
        ThirdPersonCamera follow = cam.AddComponent<ThirdPersonCamera>();
        follow.follow = player.transform;
        follow.distanceAway = 5;
        follow.distanceUp = 3;
        follow.smooth = 0.05f;
        cam.transform.localPosition = new Vector3(0, 3, -5);

        GameObject section = Obj("section");
        section.AddComponent<Track>();
        Obj<BoxCollider>("Terrain", section, "Terrain").size = new Vector3(6, 1, 100);
        // Under section at the origin: coins at z 10, 20 and 30, bonuses at 40 and 50, obstacles
        // at 60 and 70. Only the obstacles and the terrain get colliders.
        for (int i = 1; i <= 3; i++) Obj("Coin" + i, section, "Coin", 10 * i);
        for (int i = 1; i <= 2; i++) Obj<Animator>("Bonus" + i, section, "Bonus", 30 + 10 * i);
        for (int i = 1; i <= 2; i++) Obj<BoxCollider>("Obstacle" + i, section, "Obstacle", 50 + 10 * i);
        foreach (string b in new[] { "shield", "turbo" })
        {
            // Copies are placed at z 15 and 25 and renamed to the bare bonus name, so that lookups
            // such as "touch Player shield" find them.
            GameObject pickup = (GameObject)Object.Instantiate(Resources.Load<GameObject>("RoadElements/" + b), new Vector3(0, 0, b == "shield" ? 15 : 25), Quaternion.identity);
            pickup.name = b;
        }

        Obj<Fog>("Fog").fogColor = new Color(0.5f, 0.6f, 0.7f, 1);
        GameObject billboard = Obj("Billboard", null, null, 20);
        billboard.AddComponent<BillboardLaub>();
        billboard.AddComponent<MeshRenderer>();
        Spawner spawner = Obj<Spawner>("Spawner");
        spawner.startPosition = new Vector3(0, 5, 0);
        spawner.underY = -10;
        GameObject jump = Obj("LevelJump", null, null, 100);
        jump.AddComponent<BoxCollider>().isTrigger = true;
        jump.AddComponent<LevelJump>().levelName = "map";
        CameraFollowFirst follow2 = Obj<CameraFollowFirst>("CameraFollow");
        follow2.target = player;
        follow2.targetUP = 1;
        follow2.targetDistance = 1;
        Obj<MouseLook>("MouseLook");
    }

    static void Map()
    {
        GameObject cam = Obj("Main Camera", null, "MainCamera");
        Camera camera = cam.AddComponent<Camera>();
        camera.orthographic = true;
        camera.orthographicSize = 5;
        cam.AddComponent<mapSceneController>();
        for (int i = 1; i <= 3; i++)
        {
            // Level i sits at (3(i - 1), 2(i - 1)), so Level3 is at (6, 4). Only Level1 is passed,
            // and every level loads the game scene.
            LevelItem level = Obj<LevelItem>("Level" + i);
            level.levelNumber = i;
            level.isLevelPassed = i == 1;
            level.levelName = "game";
            level.gameObject.AddComponent<BoxCollider2D>();
            level.gameObject.AddComponent<Animator>();
            level.transform.position = new Vector3(3 * (i - 1), 2 * (i - 1), 0);
        }
        Obj<Text>("TextKeys");
        Obj<Button>("ButtonGoToMainMenu");
    }
}
