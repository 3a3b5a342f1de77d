// Jobs J8–J15: the Home scene's routing, views and alerts, stage and mission select, random and
// infinity battles, tanks at home and the currency HUD.
using System.Linq;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class HomeTests : GameTest
{
    /// <summary>
    /// Home sets all five fields, and a second Home call replaces them.
    /// </summary>
    BaseViewControlCenter center;
    CameraController cam;
    AlertView alert;
    UILabel alertText;
    PurchaseController store;

    // What every Home scene holds: saved data as the Start scene writes it, the main camera with its
    // controller, the view control centre, the alert view and the store.
    void Home()
    {
        // Saving waits one frame after the load, so every BaseData child of the shared data
        // controller exists by then.
        Application.LoadLevel(SceneName.home);
        Host.Run(1);
        foreach (var d in DataController.SharedDataController.GetComponentsInChildren<BaseData>()) d.SaveData();
        // The camera controller stays inactive, tagged MainCamera, until its camera, tweens, blur
        // and current transform are set, so its Awake sees them all.
        cam = Place<CameraController>("Main Camera");
        cam.tag = "MainCamera";
        cam.gameObject.AddComponent<Camera>();
        // The position tween lives on a separate rig object; J9 reads the rig's position, while a
        // shake moves the camera's own transform.
        cam.tweenTransform = Tween<TweenTransform>(new GameObject("CameraRig"));
        cam.tweenFOV = Tween<TweenFOV>(cam.gameObject);
        cam.blurEffect = cam.gameObject.AddComponent<BlurOptimized>();
        cam.currentT = new GameObject("CurrentT").transform;
        cam.gameObject.SetActive(true);
        center = new GameObject("ViewControlCenter").AddComponent<BaseViewControlCenter>();
        alert = View<AlertView>("AlertView");
        // Content is the alert's message label, and the tests read alertText to see which message
        // is shown.
        alertText = Child<UILabel>(alert, "Content");
        alert.contentLabelLocalize = alertText.gameObject.AddComponent<UILocalize>();
        alert.confirmButton = AlertButton(AlertViewConfirmButton.AlertViewButton.ConfirmButton);
        alert.cancelButton = AlertButton(AlertViewConfirmButton.AlertViewButton.CancelButton);
        alert.gameObject.SetActive(true);
        // The store's three windows sit in its own view control centre and are activated at once,
        // so only their tween targets show which one is up.
        store = View<PurchaseController>("Store");
        store.viewControlCenter = new GameObject("StoreCenter").AddComponent<BaseViewControlCenter>();
        store.defaultViewControlCenter = center;
        store.targetViews = new BaseViewController[] { On(View<BaseViewController>("Coins")), On(View<BaseViewController>("Cubes")), On(View<BaseViewController>("Special")) };
        On(store);
    }

    /// <summary>
    /// Shared by every View call and never reset between tests, so each view's camera place is
    /// distinct, 10 units further along x.
    /// </summary>
    static int views;

    // A view: its tween target (faded by a TweenAlpha) starts hidden; its camera place is its own.
    static T View<T>(string name) where T : BaseViewController
    {
        var v = Place<T>(name);
        // The panel becomes a child of the view and starts inactive under a disabled TweenAlpha.
        v.tweenTarget = Tween<TweenAlpha>(new GameObject(name + "Panel")).gameObject;
        v.tweenTarget.transform.parent = v.transform;
        v.tweenTarget.SetActive(false);
        v.camT = new GameObject(name + "Cam").transform;
        // For example, the first view in a run is placed at (10, 5, 0) and the second at (20, 5,
        // 0).
        v.camT.position = new Vector3(10 * ++views, 5, 0);
        return v;
    }

    /// <summary>
    /// The tween is disabled so it does not play on its own; at 0.3 seconds it fits well inside the
    /// tests' one-second waits.
    /// </summary>
    static T Tween<T>(GameObject go) where T : UITweener
    {
        var t = go.AddComponent<T>();
        t.enabled = false;
        t.duration = 0.3f;
        return t;
    }

    /// <summary>
    /// The alert field must already be set, as Home does; the button's tween targets its own
    /// object.
    /// </summary>
    AlertViewConfirmButton AlertButton(AlertViewConfirmButton.AlertViewButton type)
    {
        var b = Place<AlertViewConfirmButton>(type.ToString());
        b.transform.parent = alert.transform;
        b.buttonType = type;
        b.alertView = alert;
        b.tweenTarget = Tween<TweenAlpha>(b.gameObject).gameObject;
        return b;
    }

    // A scroll view: a panel with a grid that centres its cards, and the card the list is copied from.
    static T Scroll<T>(string name, BaseScrollViewItem card) where T : BaseScrollViewController
    {
        var v = View<T>(name);
        v.uiScrollView = Child<UIScrollView>(v, name + "ScrollView");
        var grid = Child<UIGrid>(v.uiScrollView, "Grid");
        grid.gameObject.AddComponent<UICenterOnChild>();
        card.transform.parent = grid.transform;
        v.scrollViewRoot = grid.transform;
        v.baseItem = card;
        v.staticItems = new BaseScrollViewItem[0];
        return v;
    }

    /// <summary>
    /// A level card with every part the level list reads (tweens, label, lock, cube and background
    /// sprites, and a FontSetter); the view is activated right away.
    /// </summary>
    LevelViewController LevelView()
    {
        var card = Place<LevelButton>("LevelCard");
        card.tp = Tween<TweenPosition>(card.gameObject);
        card.ta = Tween<TweenAlpha>(card.gameObject);
        card.lb = Child<UILabel>(card, "Label");
        card.locksp = Child<UISprite>(card, "Lock");
        card.cubeSp = Child<UISprite>(card, "Cube");
        card.bgSp = card.gameObject.AddComponent<UISprite>();
        card.gameObject.AddComponent<FontSetter>();
        return On(Scroll<LevelViewController>("LevelView", card));
    }

    /// <summary>
    /// Set also reaches non-public fields up the class chain; the intro view is where clicking a
    /// locked stage's tank leads (J10).
    /// </summary>
    StageViewController StageView(BaseViewController intro)
    {
        var card = Place<StageButton>("StageCard");
        card.tp = Tween<TweenPosition>(card.gameObject);
        card.ta = Tween<TweenAlpha>(card.gameObject);
        card.title = Child<UILabel>(card, "Title").gameObject.AddComponent<UILocalize>();
        card.stageLabel = Child<UILabel>(card, "Stage").gameObject.AddComponent<UILocalize>();
        card.sp = card.gameObject.AddComponent<UISprite>();
        card.lockSprite = Child<UISprite>(card, "Lock");
        card.viewControlCenter = center;
        var v = Scroll<StageViewController>("StageView", card);
        v.movieButton = View<BaseViewController>("MovieButton");
        Set(v, "viewControlCenter", center);
        Set(v, "introTankViewVC", intro);
        return On(v);
    }

    /// <summary>
    /// The controller is returned inactive, and the caller activates it once any further views are
    /// set, as J8's stage view is.
    /// </summary>
    HomeSceneController HomeController()
    {
        var home = Place<HomeSceneController>("HomeSceneController");
        home.viewControlCenter = center;
        home.levelViewController = LevelView();
        home.switchTankViewController = On(View<BaseViewController>("SwitchTankView"));
        // The daily bonus list's template is an unused LevelButton; its seven days, Day0 to Day6,
        // are fixed items made under the grid.
        var bonus = Scroll<DailyBonusViewController>("DailyBonusView", Place<LevelButton>("Unused"));
        bonus.logDayView = On(Place<DailyBonusLogDayView>("LogDays"));
        bonus.logDayView.logSprites = new UISprite[0];
        bonus.staticItems = Enumerable.Range(0, 7).Select(i =>
        {
            var day = Child<DailyBonusButton>(bonus.scrollViewRoot, "Day" + i);
            day.gameObject.AddComponent<UICenterOnClick>();
            day.sps = new UISprite[0];
            day.sprite = day.gameObject.AddComponent<UISprite>();
            day.lockSpr = Child<UISprite>(day, "Lock");
            day.gotMark = Child<UISprite>(day, "Got");
            day.dayLabel = Child<UILabel>(day, "Day");
            return (BaseScrollViewItem)day;
        }).ToArray();
        home.dailyBonusViewController = On(bonus);
        return home;
    }

    /// <summary>
    /// Sends OnClick straight to the object, and returns that object so a call can be wrapped in
    /// another.
    /// </summary>
    static GameObject Click(Component c) { c.gameObject.SendMessage("OnClick"); return c.gameObject; }

    /// <summary>
    /// i is a child index under the level list's grid.
    /// </summary>
    static UILabel CardLabel(LevelViewController v, int i) { return v.scrollViewRoot.GetChild(i).GetComponent<LevelButton>().lb; }

    [Fact]
    public void J8_Home_shows_the_daily_bonus_first_then_the_level_view_at_its_stage_and_level()
    {
        // Statics are set before Home loads, as a previous scene would leave them: stage 0, level
        // index 2, with a daily bonus due.
        HomeSceneController.state = HomeSceneController.State.GotoLevelView;
        HomeSceneController.stage = 0;
        HomeSceneController.level = 2;
        HomeSceneController.shouldOpenDialyBonusView = true;
        Home();
        var home = On(HomeController());
        Host.Run(2);

        Assert.Same(home.dailyBonusViewController, center.currentActiveViewController);
        Assert.True(home.dailyBonusViewController.Presented);
        Assert.Equal("Daily bonus!", alertText.text);
        Assert.False(home.levelViewController.Presented);

        // The bonus is expected to show only once, so a second Home in the same test goes to the
        // level view.
        Home();
        home = On(HomeController());
        Host.Run(2);

        Assert.Same(home.levelViewController, center.currentActiveViewController);
        Assert.True(home.levelViewController.Presented);
        Assert.Equal(0, LevelViewController.stageIndex);
        Assert.Equal(2, LevelButton.currentLocateIndex);
        // Index 2 is the third card, labelled Mission 3.
        Assert.Equal("Mission 3", CardLabel(home.levelViewController, 2).text);
    }

    [Fact]
    public void J8_A_forced_random_state_skips_the_due_bonus_and_locates_the_stage_list_at_the_random_button()
    {
        // A forced random state skips the due bonus and leaves shouldOpenDialyBonusView true for
        // later.
        HomeSceneController.state = HomeSceneController.State.ForceGotoStageViewRandom;
        HomeSceneController.shouldOpenDialyBonusView = true;
        Home();
        var home = HomeController();
        var stages = home.stageViewController = StageView(On(View<BaseViewController>("IntroTankView")));
        // RandomButton is appended after the stage card; detaching and reattaching the card moves
        // it to the end, so RandomButton becomes child 0 and the card child 1.
        var random = Child<BaseScrollViewStaticItem>(stages.scrollViewRoot, "RandomButton");
        random.sps = new UISprite[0];
        stages.baseItem.transform.parent = null;
        stages.baseItem.transform.parent = stages.scrollViewRoot;
        stages.staticItems = new BaseScrollViewItem[] { random };
        On(home);
        Host.Run(2);

        Assert.Same(stages, center.currentActiveViewController);
        Assert.False(home.dailyBonusViewController.Presented);
        Assert.True(HomeSceneController.shouldOpenDialyBonusView);
        // The grid is centred on the random button, which sits at x 0 while the stage card does
        // not; the locate flag is cleared once used.
        Assert.Equal(0f, random.transform.position.x, 3);
        Assert.NotEqual(0f, stages.scrollViewRoot.GetChild(1).position.x, 3);
        Assert.False(StageViewController.LocateAtRandomButton);
    }

    [Fact]
    public void J9_GoToViewButton_swaps_views_and_moves_the_camera_and_the_alert_answers_OK_or_Cancel()
    {
        Home();
        var homeView = On(View<BaseViewController>("HomeView"));
        var target = On(View<BaseViewController>("UpgradeView"));
        // The target view asks for a 30-degree field of view and blur, which the camera must apply
        // when the view is shown.
        target.cameraFOV = 30;
        target.activeBlurOperation = target.blurCamera = true;
        // The home view is shown first so the swap has a last view to record.
        center.ShowTargetView(homeView);
        Host.RunSeconds(1);
        var button = On(Place<GoToViewButton>("GoToUpgrade"));
        button.targetView = target;
        button.controlCenter = center;

        Click(button);
        Host.RunSeconds(1);

        Assert.False(homeView.tweenTarget.activeSelf);
        Assert.True(target.tweenTarget.activeSelf);
        Assert.Same(target, center.currentActiveViewController);
        Assert.Same(homeView, center.lastViewController);
        Assert.Equal(target.camT.position, cam.tweenTransform.transform.position);
        Assert.Equal(30f, cam.GetComponent<Camera>().fieldOfView, 3);
        Assert.True(cam.blurEffect.enabled);

        // A shake swings the camera about a unit away, then brings it back near where it stood.
        var before = cam.transform.position;
        // Over 100 frames at 1/60 second, the farthest point from the start must lie 0.8 to 1.3
        // units away, and the last point within 0.25 units.
        float widest = 0;
        cam.ShakeCamera();
        for (int i = 0; i < 100; i++)
        {
            Host.Run(1, 1 / 60f);
            widest = Mathf.Max(widest, Vector3.Distance(before, cam.transform.position));
        }
        Assert.InRange(widest, 0.8f, 1.3f);
        Assert.InRange(Vector3.Distance(before, cam.transform.position), 0f, 0.25f);

        var answers = new System.Collections.Generic.List<bool>();
        // Each answer the alert reports is appended in order.
        AlertView.onAlertViewCallBack += answers.Add;
        AlertView.CommonShowQueryAlertView(AlertView.AlertViewKey.Alt_NoEnergyUseCube);
        Host.RunSeconds(1);
        Assert.Equal("No energy. Use one cube?", alertText.text);
        Click(alert.confirmButton);
        // The same alert is shown again after the first answer closed it.
        AlertView.CommonShowQueryAlertView(AlertView.AlertViewKey.Alt_NoEnergyUseCube);
        Host.RunSeconds(1);
        Click(alert.cancelButton);
        Host.RunSeconds(1);

        Assert.Equal(new[] { true, false }, answers);
        Assert.False(alert.Presented);
        Assert.False(alert.tweenTarget.activeSelf);
    }

    [Fact]
    public void J10_Centring_a_stage_makes_its_tank_current_and_a_click_opens_its_levels_or_the_tank_intro()
    {
        Home();
        var intro = On(View<BaseViewController>("IntroTankView"));
        var levels = LevelView();
        var stages = StageView(intro);
        center.ShowTargetView(stages);
        Host.RunSeconds(1);
        // Child 1 is expected to be the PuppetTank stage, which later opens stage index 1.
        var puppet = stages.scrollViewRoot.GetChild(1);

        stages.scrollViewRoot.GetComponent<UICenterOnChild>().CenterOn(puppet);
        Host.RunSeconds(1);
        Assert.Equal(TankType.PuppetTank, TankWorldBase.CurrentTank);

        // While the tank is locked, a click shows the locked message and plays the error sound,
        // and OK then opens the intro view.
        Click(puppet);
        Assert.Equal("This tank is locked.", alertText.text);
        Assert.True(SoundController.Singleton.error.isPlaying);
        Host.RunSeconds(1);
        Click(alert.confirmButton);
        Host.RunSeconds(1);
        Assert.Same(intro, center.currentActiveViewController);
        Assert.True(intro.tweenTarget.activeSelf);

        // Once unlocked, the same click opens the level list at stage 1 with its first mission
        // open.
        DataBaseController.SetTankUnlocked(TankType.PuppetTank);
        center.ShowTargetView(stages);
        Host.RunSeconds(1);
        Click(puppet);
        Host.RunSeconds(1);

        Assert.Same(levels, center.currentActiveViewController);
        Assert.Equal(1, LevelViewController.stageIndex);
        Assert.False(levels.scrollViewRoot.GetChild(0).GetComponent<LevelButton>().locksp.gameObject.activeSelf);
    }

    [Fact]
    public void J11_Mission_list_locates_the_last_unlocked_level_and_a_click_spends_gasoline_and_loads_it()
    {
        Home();
        // Stage 0 has level index 1 unlocked and level 0's cube taken, so the list locates at
        // index 1 and centres that card at x 0.
        DataBaseController.SetStageLevelUnlocked(0, 1);
        DataBaseController.SetStageLevelGotCube(0, 0, true);
        var levels = LevelView();
        LevelViewController.stageIndex = 0;
        center.ShowTargetView(levels);
        Host.RunSeconds(1);
        var cards = Enumerable.Range(0, 4).Select(i => levels.scrollViewRoot.GetChild(i).GetComponent<LevelButton>()).ToArray();

        Assert.Equal(new[] { "Mission 1", "Mission 2", "Mission 3", "Mission 4" }, cards.Select(c => c.lb.text));
        // Cards 0 and 1 are open and 2 and 3 locked, and only card 0 shows its cube.
        Assert.Equal(new[] { false, false, true, true }, cards.Select(c => c.locksp.gameObject.activeSelf));
        Assert.Equal(new[] { true, false, false, false }, cards.Select(c => c.cubeSp.gameObject.activeSelf));
        Assert.Equal(1, LevelButton.currentLocateIndex);
        Assert.Equal(0f, cards[1].transform.position.x, 3);

        Click(cards[2]);
        Assert.Equal("This mission is locked.", alertText.text);
        Click(alert.confirmButton);

        // Starting mission 0 spends one energy from the starting 6, leaving 5, and loads 0_0.
        Click(cards[0]);
        Host.Run(2);
        Assert.Equal(5, TankGasolineController.Instance.CurrentEnergyCount);
        Assert.Equal("0_0", Application.loadedLevelName);
    }

    [Fact]
    public void J11_Without_gasoline_a_cube_pays_for_the_mission_or_the_cube_store_opens()
    {
        Home();
        var levels = LevelView();
        center.ShowTargetView(levels);
        Host.RunSeconds(1);
        // With no energy and three cubes, the query alert offers a cube, and OK spends one (3
        // becomes 2) and loads the mission.
        TankGasolineController.Instance.CurrentEnergyCount = 0;
        DataBaseController.SetCubeCount(3);

        Click(levels.scrollViewRoot.GetChild(0));
        Assert.Equal("No energy. Use one cube?", alertText.text);
        Click(alert.confirmButton);
        Host.Run(2);
        Assert.Equal(2, DataBaseController.GetCubeCount());
        Assert.Equal("0_0", Application.loadedLevelName);

        Home();
        levels = LevelView();
        center.ShowTargetView(levels);
        Host.RunSeconds(1);
        // With no cubes, OK plays the error sound and opens the store's cube window instead; the
        // level view closes, and the scene and energy stay as they were.
        DataBaseController.SetCubeCount(0);
        Click(levels.scrollViewRoot.GetChild(0));
        Click(alert.confirmButton);
        Assert.True(SoundController.Singleton.error.isPlaying);
        Host.RunSeconds(1);

        Assert.True(store.Presented);
        Assert.Same(store.targetViews[(int)PurchaseWindow.BuyCubesWindow], store.viewControlCenter.currentActiveViewController);
        Assert.False(levels.Presented);
        Assert.Equal(SceneName.home, Application.loadedLevelName);
        Assert.Equal(0, TankGasolineController.Instance.CurrentEnergyCount);
    }

    [Fact]
    public void J11_A_VIP_plays_a_mission_without_spending_gasoline()
    {
        Home();
        // A VIP flag lets the mission load with energy still at 6.
        DataBaseController.SetIfIsVIP(true);
        var levels = LevelView();
        center.ShowTargetView(levels);
        Host.RunSeconds(1);

        Click(levels.scrollViewRoot.GetChild(0));
        Host.Run(2);

        Assert.Equal("0_0", Application.loadedLevelName);
        Assert.Equal(6, TankGasolineController.Instance.CurrentEnergyCount);
    }

    // A battle scene's spawn roots and enemy prefabs (bare tank bodies: the spawner only counts them).
    static GameObject[] enemies;
    /// <summary>
    /// Tags the two spawn roots and fills the static enemies array that Spawner reads with three
    /// inactive prefabs. It returns the asked number of places 10 units apart along x, so it must
    /// run before Spawner.
    /// </summary>
    static Transform[] SpawnScene(int places)
    {
        new GameObject("PlayerRoot").tag = ObjectTag.playerTankSpawnRoot;
        new GameObject("EnemyRoot").tag = ObjectTag.enemyTankSpawnRoot;
        enemies = Enumerable.Range(0, 3).Select(i =>
        {
            var e = Place<BaseTankBody>("Enemy" + i);
            e.enabled = false;
            return e.gameObject;
        }).ToArray();
        // For example, places = 6 gives x = 0, 10, 20, 30, 40, 50.
        return Enumerable.Range(0, places).Select(i => new GameObject("Place" + i) { transform = { position = new Vector3(i * 10, 0, 0) } }.transform).ToArray();
    }

    static TankSpawner Spawner(int index, Transform[] places)
    {
        var s = Place<TankSpawner>("TankSpawner" + index);
        s.spawnerIndex = index;
        s.playerTankPrefab = Place<Transform>("PlayerTank").gameObject;
        s.playerTankSpawnPlace = new GameObject("PlayerPlace").transform;
        s.enemyTankPrefabs = enemies;
        s.enemyTankSpawnPlaces = places;
        s.randomSceneRoot = new GameObject("RandomSceneRoot" + index);
        return s;
    }

    /// <summary>
    /// Counts the children of the object carrying the given tag, which both spawn roots made by
    /// SpawnScene do.
    /// </summary>
    static int Alive(string root) { return GameObject.FindWithTag(root).transform.childCount; }

    [Fact]
    public void J12_Random_battle_spends_gasoline_loads_an_unlocked_tanks_scene_and_spawns_by_experience()
    {
        Home();
        // PuppetTank is unlocked, and both FireTank and PuppetTank get experience 3, which is
        // expected to give enemy level 1 whichever tank is picked.
        DataBaseController.SetTankUnlocked(TankType.PuppetTank);
        DataBaseController.SetPlayerTankExperience(TankType.FireTank, 3);
        DataBaseController.SetPlayerTankExperience(TankType.PuppetTank, 3);
        Click(On(Place<RandomStageButton>("RandomStageButton")));
        Host.Run(2);

        Assert.Equal(5, TankGasolineController.Instance.CurrentEnergyCount);
        // The loaded scene must be R0_0, R0_1, R0_2 or R1_0.
        Assert.Matches("^(R0_[012]|R1_0)$", Application.loadedLevelName);

        var places = SpawnScene(6);
        // Four spawners with indices 0 to 3 are activated; all but one must be destroyed, so
        // exactly one reference stays non-null under Unity's null test.
        var spawners = Enumerable.Range(0, 4).Select(i => On(Spawner(i, places))).ToArray();
        Host.Run(2);

        Assert.Single(spawners, s => s != null);
        Assert.Equal(1, Alive(ObjectTag.playerTankSpawnRoot));
        // The remaining spawner places one player and 5 enemies and counts 12 - 5 = 7 enemies
        // still to come.
        Assert.Equal(5, Alive(ObjectTag.enemyTankSpawnRoot));
        Assert.Equal(1, EnemyTankPropertyTable.randomModeTankLevel);
        Assert.Equal(12 - 5, TankSpawner.totalCountOfEnemyTank);
    }

    [Fact]
    public void J13_Infinity_battle_loads_I0_0_and_raises_wave_and_enemy_level_whenever_the_field_is_nearly_clear()
    {
        // A snapshot of the field: living enemies and the infinity enemy level.
        System.Func<int[]> field = () => new[] { Alive(ObjectTag.enemyTankSpawnRoot), EnemyTankPropertyTable.infinityModeTankLevel };
        // Each battle goes through Home and the infinity button, then runs a spawner with 6 places
        // for one frame.
        System.Func<int[]> battle = () =>
        {
            Home();
            Click(On(Place<InfinityStageButton>("InfinityStageButton")));
            Host.Run(2);
            Assert.Equal("I0_0", Application.loadedLevelName);
            On(Spawner(0, SpawnScene(6)));
            Host.Run(1);
            return field();
        };
        var waves = new System.Collections.Generic.List<int[]> { battle() };
        Assert.Equal(5, TankGasolineController.Instance.CurrentEnergyCount);
        for (int wave = 0; wave < 4; wave++)
        {
            // DestroyImmediate empties the enemy root within the same frame, so the following
            // frame's spawner sees a clear field.
            foreach (Transform e in GameObject.FindWithTag(ObjectTag.enemyTankSpawnRoot).transform.Cast<Transform>().ToArray())
                Object.DestroyImmediate(e.gameObject);
            Host.Run(1);
            waves.Add(field());
        }

        // Starting at 2 enemies on level 0, the four clears give (2,1), (2,1), (3,2), (4,2): the
        // wave size and the level rise on different clears.
        Assert.Equal(new[] { new[] { 2, 0 }, new[] { 2, 1 }, new[] { 2, 1 }, new[] { 3, 2 }, new[] { 4, 2 } }, waves);
        Assert.Equal(new[] { 2, 0 }, battle());   // a second infinity battle in the same session starts at its first wave
    }

    [Fact]
    public void J14_SwitchTankButton_shows_the_next_tank_and_its_intro_and_the_show_scene_returns_to_the_switch_view()
    {
        Home();
        var button = Place<SwitchTankButton>("SwitchRight");
        button.direction = LeftRightDirection.right;
        button.lastCount = Child<UILabel>(button, "Count");
        On(button);
        var root = On(Place<ShowTankRoot>("ShowTankRoot"));
        var intro = View<IntroduceTankViewController>("IntroView");
        intro.tankName = Child<TypewriterEffect>(intro, "Name").gameObject.AddComponent<UILocalize>();
        intro.tankIntrol = Child<TypewriterEffect>(intro, "Intro").gameObject.AddComponent<UILocalize>();
        On(intro);
        // With the first tank current, the right button's count reads 3.
        Assert.Equal("3", button.lastCount.text);
        // Ten seconds let the typewriter finish writing the intro text.
        Host.RunSeconds(10);
        Assert.Equal(Localization.Get("FireTankIntroduce"), intro.tankIntrol.GetComponent<UILabel>().text);   // the first tank's

        Click(button);
        Host.RunSeconds(10);

        Assert.Equal(TankType.PuppetTank, TankWorldBase.CurrentTank);
        Assert.Equal("2", button.lastCount.text);
        // The show root now holds an instance of the new tank, named after it.
        Assert.StartsWith("PuppetTank", root.tankBody.name);
        Assert.Same(root.transform, root.tankBody.transform.parent);
        Assert.Equal(Localization.Get("PuppetTankIntroduce"), intro.tankIntrol.GetComponent<UILabel>().text);

        // The show button loads Show1, where a LoadPlayLevel with a renderer returns to Home
        // within 3 seconds.
        Click(On(Place<ShowTankButton>("ShowTankButton")));
        Host.Run(2);
        Assert.Equal("Show1", Application.loadedLevelName);

        MainCamera();
        var play = Place<LoadPlayLevel>("LoadPlayLevel");
        play.gameObject.AddComponent<MeshRenderer>();
        On(play);
        Host.RunSeconds(3);
        Assert.Equal(SceneName.home, Application.loadedLevelName);

        // Back home, the scene opens the switch-tank view rather than the level view or the bonus.
        Home();
        var home = On(HomeController());
        Host.Run(2);
        Assert.Same(home.switchTankViewController, center.currentActiveViewController);
        Assert.True(home.switchTankViewController.Presented);
    }

    [Fact]
    public void J14_Switching_wraps_around_both_ways_and_both_counts_follow()
    {
        Home();
        // buttons[0] goes left and buttons[1] goes right.
        var buttons = new[] { LeftRightDirection.left, LeftRightDirection.right }.Select(d =>
        {
            var b = Place<SwitchTankButton>("Switch" + d);
            b.direction = d;
            b.lastCount = Child<UILabel>(b, "Count");
            return On(b);
        }).ToArray();

        // Left from FireTank wraps to SpaceTank, and right from SpaceTank wraps to FireTank, so
        // these two tanks are the list's two ends.
        Click(buttons[0]);
        Assert.Equal(TankType.SpaceTank, TankWorldBase.CurrentTank);
        Assert.Equal(new[] { "3", "0" }, buttons.Select(b => b.lastCount.text));

        Click(buttons[1]);
        Assert.Equal(TankType.FireTank, TankWorldBase.CurrentTank);
        Assert.Equal(new[] { "0", "3" }, buttons.Select(b => b.lastCount.text));
    }

    [Fact]
    public void J15_Coin_count_shows_grouped_digits_follows_changes_and_opens_the_coin_store()
    {
        Home();
        DataBaseController.SetCoinCount(12345);
        var coins = Place<CoinCountButton>("CoinCount");
        coins.countLabel = Child<UILabel>(coins, "Label");
        coins.gotoPurchaseViewOnClick = true;
        On(coins);
        Host.Run(1);
        Assert.Equal("12,345", coins.countLabel.text);

        // No frame runs between the write and the assert, so the label follows the saved count at
        // once.
        DataBaseController.SetCoinCount(200);
        Assert.Equal("200", coins.countLabel.text);

        // gotoPurchaseViewOnClick makes the click open the store at its coin window.
        Click(coins);
        Host.RunSeconds(1);
        Assert.True(store.Presented);
        Assert.Same(store.targetViews[(int)PurchaseWindow.BuyCoinsWindow], store.viewControlCenter.currentActiveViewController);
        Assert.True(store.targetViews[0].tweenTarget.activeSelf);
    }
}
