// Store and rewards (J16–J25): each test places what the job's Home-scene parts hold, clicks like the player
// and checks what the player gets.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class StoreTests : GameTest
{
    // The game's first start (its permanent parts and saved defaults), then the Home scene.
    static void Home()
    {
        // Starting StartSceneController runs the first-start path, which writes defaults such as
        // 1000 coins and 5 cubes; every test's arithmetic starts from these. Home is loaded one
        // frame later.
        On(Place<StartSceneController>("StartSceneController"));
        Host.Run(1);
        Application.LoadLevel(SceneName.home);
        Host.Run(1);
    }

    /// <summary>
    /// Widget and Hidden build bare objects; Hidden ones start inactive, so their visibility can
    /// later be read from activeSelf.
    /// </summary>
    static T Widget<T>(string name) where T : Component { return new GameObject(name).AddComponent<T>(); }
    static GameObject Hidden(string name) { var g = new GameObject(name); g.SetActive(false); return g; }
    // A view whose panel fades in and out (0.1 s), hidden until presented.
    static T View<T>(string name) where T : BasePlayTween
    {
        var v = Place<T>(name);
        // The panel starts hidden and gets a short 0.1 s TweenAlpha for its fade, so Shown is
        // false until the view presents it.
        v.tweenTarget = Hidden(name + " panel");
        v.tweenTarget.AddComponent<TweenAlpha>().duration = 0.1f;
        return v;
    }
    /// <summary>
    /// Visibility is judged by whether the panel object is active, not by its alpha.
    /// </summary>
    static bool Shown(BasePlayTween v) { return v.tweenTarget.activeSelf; }
    static UILocalize Loc(string name)
    {
        // Tests read the returned UILocalize's key to learn which message a view chose, for
        // example the alert's content key.
        var l = Widget<UILabel>(name).gameObject.AddComponent<UILocalize>();
        l.gameObject.AddComponent<TypewriterEffect>();
        return l;
    }
    /// <summary>
    /// Clicks arrive through SendMessage("OnClick"), as the UI would deliver them. Frames are then
    /// run (10 by default) so tweens and follow-up work finish before any assertion.
    /// </summary>
    static void Click(Component c, int frames = 10) { c.SendMessage("OnClick"); Host.Run(frames); }
    static int Coins { get { return DataBaseController.GetCoinCount(); } }

    // The Home scene's camera and alert window.
    static AlertView Alert()
    {
        var cam = Place<CameraController>("Main Camera");
        cam.blurEffect = cam.gameObject.AddComponent<BlurOptimized>();
        On(cam);
        // The alert's content key is what the store tests read to see which message was shown; its
        // confirm and cancel buttons are views of their own.
        var a = View<AlertView>("AlertView");
        a.contentLabelLocalize = Loc("Content");
        a.confirmButton = On(View<BasePlayTween>("Confirm"));
        a.cancelButton = On(View<BasePlayTween>("Cancel"));
        return On(a);
    }

    // The store window with its coin, cube and special pages.
    static PurchaseController Store()
    {
        var p = View<PurchaseController>("PurchaseRoot");
        p.viewControlCenter = Widget<BaseViewControlCenter>("StoreCenter");
        p.defaultViewControlCenter = Widget<BaseViewControlCenter>("HomeCenter");
        // The page order must match PurchaseWindow, because J16 indexes targetViews with
        // (int)PurchaseWindow.BuyCoinsWindow.
        p.targetViews = new[] { On(View<BaseViewController>("Coins")), On(View<BaseViewController>("Cubes")), On(View<BaseViewController>("Special")) };
        return On(p);
    }

    [Fact]
    public void J16_Unlock_PuppetTank_spends_its_price_or_opens_the_coin_store()
    {
        Home(); Alert(); var store = Store();
        // The current tank decides which price and unlock the purchase root presents; PuppetTank
        // starts locked.
        TankWorldBase.CurrentTank = TankType.PuppetTank;
        var root = View<PurchaseTankRoot>("PurchaseTankRoot");
        var button = Place<PurchaseTankButton>("PurchaseTankButton");
        button.price = new Currency();
        button.priceLabel = Widget<UILabel>("Price");
        button.unlockConditionLabel = Loc("Condition");
        root.purchaseTankButton = On(button);
        On(root);
        Host.Run(5);
        Assert.True(Shown(root));
        // The price is shown with a thousands separator.
        Assert.Equal("30,000", button.priceLabel.text);

        // One coin short: 29999 is less than 30000, so the click spends nothing, opens the store's
        // coin page and plays the error sound.
        DataBaseController.SetCoinCount(29999);
        Click(button);
        Assert.Equal(29999, Coins);
        Assert.False(DataBaseController.IfTankUnlocked(TankType.PuppetTank));
        Assert.True(Shown(store.targetViews[(int)PurchaseWindow.BuyCoinsWindow]));
        Assert.True(SoundController.Singleton.error.isPlaying);

        // 30500 − 30000 leaves 500. Buying also unlocks level 0 of the stage whose index equals
        // the tank's enum value, and the purchase root hides itself.
        DataBaseController.SetCoinCount(30500);
        Click(button);
        Assert.Equal(500, Coins);
        Assert.True(DataBaseController.IfTankUnlocked(TankType.PuppetTank));
        Assert.True(DataBaseController.IfStageLevelUnlocked((int)TankType.PuppetTank, 0));
        Assert.False(Shown(root));
    }

    static UGTankProperty Bar(TankProperty p)
    {
        // Every part of the bar is 20 high and the back is 714 wide. Front and background sit
        // under the bar's panel and each get a TweenWidth, so a level rise shows as a wider front.
        var bar = View<UGTankProperty>(p + "Bar");
        bar.tankProperty = p;
        bar.propertyLabel = Loc("Name").GetComponent<UILabel>();
        bar.gradeBarBack = Widget<UISprite>("Back");
        bar.gradeBarBack.width = 714; bar.gradeBarBack.height = 20;
        bar.gradeBarFront = Widget<UISprite>("Front");
        bar.gradeBarBg = Widget<UISprite>("Bg");
        bar.gradeBarFront.height = bar.gradeBarBg.height = 20;
        bar.gradeBarFront.transform.parent = bar.gradeBarBg.transform.parent = bar.tweenTarget.transform;
        bar.tweenWidth = bar.gradeBarFront.gameObject.AddComponent<TweenWidth>();
        bar.bgTweenWidth = bar.gradeBarBg.gameObject.AddComponent<TweenWidth>();
        return On(bar);
    }

    [Fact]
    public void J17_Upgrade_Health_spends_the_level_price_until_Max_and_asks_to_unlock_a_locked_tank()
    {
        Home(); var alert = Alert(); Store();
        // Every FireTank property starts at level 2, so the Health price begins at the level-2
        // price.
        foreach (TankProperty p in Enum.GetValues(typeof(TankProperty)))
            DataBaseController.SetTankPropertyLevel(TankType.FireTank, p, 2);
        var bar = Bar(TankProperty.Health);
        // A second bar is built only to check its label key, which names FireTank, the current
        // tank.
        Assert.Equal("FireTankFirstSkillName", Bar(TankProperty.Skill1Level).propertyLabel.GetComponent<UILocalize>().key);
        var button = Place<PurchaseUpGradeButton>("UpgradeHealth");
        button.price = new Currency();
        button.tankproperty = TankProperty.Health;
        button.priceLabel = Widget<UILabel>("Price");
        On(button);
        // Sixty frames let the bar tweens finish before the starting width is read.
        Host.Run(60);
        int width = bar.gradeBarFront.width;
        Assert.Equal("400", button.priceLabel.text);

        // Worked through: the label showed 400 at level 2, so 1000 − 400 = 600 coins remain,
        // Health becomes 3 and the label moves to 800.
        Click(button, 60);
        Assert.Equal(1000 - ValueController.GetTankPropertyLevelPrice(2), Coins);
        Assert.Equal(3, DataBaseController.GetTankPropertyLevel(TankType.FireTank, TankProperty.Health));
        Assert.True(bar.gradeBarFront.width > width);
        Assert.Equal("800", button.priceLabel.text);

        // Level 7 is set directly; clicking there spends nothing, so coins stay at 600, and the
        // label reads Max.
        DataBaseController.SetTankPropertyLevel(TankType.FireTank, TankProperty.Health, 7);
        Click(button);
        Assert.Equal("Max", button.priceLabel.text);
        Assert.Equal(600, Coins);

        // The player switches to the locked PuppetTank in the open upgrade view.
        TankWorldBase.CurrentTank = TankType.PuppetTank;
        // Because PuppetTank is locked, the click only raises the alert; the coins and
        // PuppetTank's Health level stay as they were.
        Click(button);
        Assert.Equal("Alt_PlsUnlockTankFst", alert.contentLabelLocalize.key);
        Assert.Equal(600, Coins);
        Assert.Equal(0, DataBaseController.GetTankPropertyLevel(TankType.PuppetTank, TankProperty.Health));
    }

    [Fact]
    public void J18_Shells_select_an_unlocked_one_buy_a_locked_one_and_show_it_in_battle()
    {
        Home(); Store();
        DataBaseController.SetCoinCount(10000);
        // The buy button is itself a hidden view, shown only when a locked shell is introduced.
        var buy = View<PurchaseTankShellButton>("BuyShell");
        buy.price = new Currency();
        buy.priceLabel = Widget<UILabel>("Price");
        On(buy);
        var intro = Place<TankShellIntroduceController>("Introduce");
        intro.introduceLcl = Loc("IntroduceText");
        intro.purchaseTankShellButton = buy;
        On(intro);

        var item = Place<SelectTankShellButton>("Item");
        item.tankShellNameLblLoz = Loc("Name");
        item.lockSprite = new GameObject("Lock");
        item.currentUsingSprite = new GameObject("Using");
        item.modelRoot = new GameObject("Model").transform;
        item.bgSprite = Widget<UISprite>("Bg");
        // The parts are parented under the item; the item found later reads its own lockSprite and
        // currentUsingSprite.
        foreach (var t in new[] { item.lockSprite.transform, item.currentUsingSprite.transform, item.modelRoot, item.bgSprite.transform, item.tankShellNameLblLoz.transform })
            t.parent = item.transform;
        item.introduceController = intro;
        var view = View<SelectTankShellViewController>("SelectTankShellView");
        view.uiScrollView = Widget<UIScrollView>("ScrollView");
        view.scrollViewRoot = Widget<UIGrid>("Grid").transform;
        view.scrollViewRoot.parent = view.uiScrollView.transform;
        item.transform.parent = view.scrollViewRoot;
        view.baseItem = item;
        view.staticItems = new BaseScrollViewItem[0];
        view.coinCubeView = On(View<BaseViewController>("CoinCube"));
        // Presenting the view fills the grid from baseItem; each item is then found by a name made
        // of its index and shell type, such as 0StandardTankShell.
        On(view).PresentView(true);
        Host.Run(5);

        var standard = GameObject.Find("0StandardTankShell");
        var blast = GameObject.Find("1BlastTankShell").GetComponent<SelectTankShellButton>();
        Click(standard.transform);
        Assert.Equal(TankShellType.StandardTankShell, TankWorldBase.CurrentTankShell);
        // Clicking the locked BlastTankShell leaves the selection unchanged; instead it shows its
        // introduction and the 8,000 buy button.
        Click(blast);
        Assert.Equal(TankShellType.StandardTankShell, TankWorldBase.CurrentTankShell);
        Assert.Equal("BlastTankShellIntroduce", intro.introduceLcl.key);
        Assert.True(Shown(buy));
        Assert.Equal("8,000", buy.priceLabel.text);

        // 10000 − 8000 leaves 2000. The item loses its lock and the buy button hides, but the
        // shell is only selected by the next click.
        Click(buy);
        Assert.Equal(2000, Coins);
        Assert.True(DataBaseController.IfTankShellUnlocked(TankShellType.BlastTankShell));
        Assert.False(blast.lockSprite.activeSelf);
        Assert.False(Shown(buy));
        Click(blast);
        Assert.Equal(TankShellType.BlastTankShell, TankWorldBase.CurrentTankShell);
        Assert.True(blast.currentUsingSprite.activeSelf);

        // A battle's TankShellUI, placed afterwards, reads the current shell and shows the sprite
        // named after its type.
        var ui = Place<TankShellUI>("TankShellUI");
        ui.tankShellSprite = Widget<UISprite>("Shell");
        On(ui);
        Host.Run(1);
        Assert.Equal("BlastTankShell", ui.tankShellSprite.spriteName);
    }

    static T Buy<T>(ProductID pid) where T : BasePurchaseButton
    {
        // Real-money buttons carry a ProductID. Package buttons also need a sprite, which J19
        // reads to see the VIP button turn black once bought.
        var b = Place<T>(pid + "Button");
        b.price = new Currency(CurrencyType.RealCurrency) { productID = pid };
        b.priceLabel = Widget<UILabel>("Price");
        if (b is PackagePurchaseButton) ((PackagePurchaseButton)(object)b).sprite = Widget<UISprite>("Sprite");
        return b;
    }

    [Fact]
    public void J19_In_app_purchases_fail_unpaid_and_grant_each_product_when_paid()
    {
        Home(); var alert = Alert(); Store();
        // The analytics controller is placed so that purchases log the Pay events checked at the
        // end.
        On(Place<AnalyticsController>("Analytics"));
        var vip = On(Buy<PackagePurchaseButton>(ProductID.vip));
        var coins = On(Buy<BasePurchaseButton>(ProductID.coin_level1));
        Host.Run(2);
        // After two frames the store prices are saved under the product name and shown as text.
        Assert.Equal("$1.99", DataBaseController.GetIAPPrice("vip"));
        Assert.Equal("$1.99", vip.priceLabel.text);
        Assert.Equal("$0.99", coins.priceLabel.text);

        // No frames are run after this click, so the alert still shows its first message; two
        // frames later the unpaid purchase ends in Alt_PuchsFailed.
        vip.SendMessage("OnClick");
        Assert.Equal("Alt_Purchasing", alert.contentLabelLocalize.key);
        Host.Run(2);
        Assert.Equal("Alt_PuchsFailed", alert.contentLabelLocalize.key);
        Assert.False(TankWorldBase.IsVIP);
        // A failed purchase logs no Pay event.
        Assert.DoesNotContain(Umeng.Analytics.events, e => e.StartsWith("Pay,"));
        Click(On(Widget<RestorePurchaseButton>("Restore")), 2);
        Assert.Equal("Alt_RestoreFailed", alert.contentLabelLocalize.key);

        // With UnityPlayer.paid set, each purchase below completes.
        com.unity3d.player.UnityPlayer.paid = true;
        Click(coins, 2);
        // The coin pack adds its IAPValues quantity to the default 1000.
        Assert.Equal(1000 + IAPValues.GetQuantity(ProductID.coin_level1), Coins);
        Click(vip, 2);
        Assert.True(TankWorldBase.IsVIP);
        Assert.Equal(Color.black, vip.sprite.color);
        // space_tank unlocks both the tank and stage 3.
        Click(On(Buy<PackagePurchaseButton>(ProductID.space_tank)), 2);
        Assert.True(DataBaseController.IfTankUnlocked(TankType.SpaceTank));
        Assert.True(DataBaseController.IfStageUnlocked(3));
        Click(On(Buy<BasePurchaseButton>(ProductID.reviveOnce)), 2);
        Assert.True(DataBaseController.GetCanReviveOnce());
        Assert.Equal("Alt_PuchsSucceed", alert.contentLabelLocalize.key);
        // Each paid product logs one Pay event naming its product id.
        Assert.Contains("Pay,6,Source10,coin_level1,1,0", Umeng.Analytics.events);
        Assert.Contains("Pay,10,Source10,vip,1,0", Umeng.Analytics.events);
        Assert.Contains("Pay,20,Source10,space_tank,1,0", Umeng.Analytics.events);
    }

    // The clock moves on: the saved first-log day moves that many calendar days back.
    static void DaysPass(int days)
    {
        // The saved date is a day of year plus a year, so it is rebuilt from January 1 to step
        // back across year ends; for example, dayOfYear 1 moved back one day becomes the last day
        // of the year before.
        var d = DataBaseController.GetDailyBonusFirstLogDay();
        var t = new DateTime(d.year, 1, 1).AddDays(d.dayOfYear - 1 - days);
        DataBaseController.SetDailyBonusFirstLogDay(new SimpleDate(t.DayOfYear, t.Year));
        // A pause and a resume make the controllers re-read the moved date, as coming back to the
        // app would.
        Host.SendApplicationPause(true);
        Host.SendApplicationPause(false);
    }

    // The Home scene's daily bonus view with its seven day tiles, opened as HomeSceneController opens it.
    static DailyBonusButton[] BonusView()
    {
        // Each call loads a new Home scene, so the view and its seven tiles are built fresh from
        // saved state.
        Application.LoadLevel(SceneName.home);
        Host.Run(1);
        var view = View<DailyBonusViewController>("DailyBonusView");
        view.uiScrollView = Widget<UIScrollView>("ScrollView");
        view.scrollViewRoot = Widget<UIGrid>("Grid").transform;
        view.logDayView = On(View<DailyBonusLogDayView>("LogDays"));
        view.logDayView.logSprites = new UISprite[7];
        var days = new DailyBonusButton[7];
        for (int i = 0; i < 7; i++)
        {
            view.logDayView.logSprites[i] = Widget<UISprite>("Log" + i);
            var b = days[i] = Place<DailyBonusButton>("Day" + i);
            b.transform.parent = view.scrollViewRoot;
            b.sprite = b.gameObject.AddComponent<UISprite>();
            b.lockSpr = Widget<UISprite>("Lock");
            b.gotMark = Widget<UISprite>("Got");
            b.dayLabel = Widget<UILabel>("DayLabel");
            b.sps = new UISprite[0];
            b.gameObject.AddComponent<UICenterOnClick>();
        }
        view.staticItems = days;
        On(view);
        // The view opens only when HomeSceneController's flag says a bonus is due.
        if (HomeSceneController.shouldOpenDialyBonusView)
            Widget<BaseViewControlCenter>("ViewControlCenter").ShowTargetView(view);
        Host.Run(10);
        return days;
    }

    [Fact]
    public void J20_Daily_bonus_streak_grows_daily_resets_after_a_skip_and_stops_at_day_seven()
    {
        Home();
        var events = SystemEventController.SharedSystemEventController;
        On(Place<DailyBonusController>("DailyBonusController"));
        // On the very first day the streak index is 0 and the view is flagged to open.
        Assert.Equal(0, DailyBonusController.continuousLogDay);
        Assert.True(HomeSceneController.shouldOpenDialyBonusView);
        var days = BonusView();
        Assert.Equal("Day 1", days[0].dayLabel.text);
        // This click, a repeat click on day one and a click on day two, not yet reached, together
        // add 200 coins: 1000 → 1200.
        Click(days[0]);
        Click(days[0]);
        Click(days[1]);
        Assert.Equal(1200, Coins);

        // One day later the streak index is 1, and the second tile pays 1000 (1200 → 2200).
        DaysPass(1);
        Assert.Equal(1, DailyBonusController.continuousLogDay);
        Click(BonusView()[1]);
        Assert.Equal(2200, Coins);

        // Skipping a day (two days pass) resets the streak to 0 and marks the bonus expired.
        DaysPass(2);
        Assert.Equal(0, DailyBonusController.continuousLogDay);
        Assert.True(DailyBonusController.expired);

        // A full week, then an eighth day: the streak stops at its seventh day and the view still opens.
        for (int day = 1; day <= 6; day++) DaysPass(1);
        Assert.Equal(6, DailyBonusController.continuousLogDay);
        Click(BonusView()[6]);
        Assert.True(DataBaseController.IfTankShellUnlocked(TankShellType.BlastTankShell));
        // An eighth day keeps the index at 6; with the flag set by hand, the seventh tile shows it
        // was already collected.
        DaysPass(1);
        Assert.Equal(6, DailyBonusController.continuousLogDay);
        HomeSceneController.shouldOpenDialyBonusView = true;
        Assert.True(BonusView()[6].gotMark.enabled);
    }

    /// <summary>
    /// Two confirm buttons share one gift button; isCoinButton marks which of them grants coins,
    /// and each closes its own page.
    /// </summary>
    static FreeGiftButton GiftButton(out FreeGiftConfirmButton coin, out FreeGiftConfirmButton cube)
    {
        var b = Place<FreeGiftButton>("FreeGiftButton");
        b.timelabel = Widget<UILabel>("Time");
        b.getGiftLabel = Widget<UILabel>("GetGift");
        b.coinView = On(View<BaseViewController>("CoinGift"));
        b.cubeView = On(View<BaseViewController>("CubeGift"));
        b.coinLabel = Widget<UILabel>("CoinCount");
        b.cubeLabel = Widget<UILabel>("CubeCount");
        coin = Place<FreeGiftConfirmButton>("CoinConfirm");
        cube = Place<FreeGiftConfirmButton>("CubeConfirm");
        coin.freeGiftButton = cube.freeGiftButton = b;
        coin.isCoinButton = true;
        coin.viewController = b.coinView;
        cube.viewController = b.cubeView;
        On(coin); On(cube);
        return On(b);
    }

    [Fact]
    public void J21_Free_gift_gives_400_coins_or_a_cube_then_recharges_in_two_hours_even_while_closed()
    {
        Home();
        var events = SystemEventController.SharedSystemEventController;
        FreeGiftConfirmButton coin, cube;
        var gift = GiftButton(out coin, out cube);
        Host.Run(2);
        Assert.True(gift.getGiftLabel.gameObject.activeSelf);

        // Opening the gift shows both pages. Taking the coins adds 400 (1000 → 1400), the cube
        // adds one (5 → 6), and the coin page closes.
        Click(gift);
        Assert.True(Shown(gift.coinView) && Shown(gift.cubeView));
        Assert.Equal("400", gift.coinLabel.text);
        Click(coin);
        Click(cube);
        Assert.Equal(1400, Coins);
        Assert.Equal(6, DataBaseController.GetCubeCount());
        Assert.False(Shown(gift.coinView));
        Host.RunSeconds(1);
        Assert.True(gift.timelabel.gameObject.activeSelf);
        // One second later the countdown reads just under two hours, and clicking again grants
        // nothing.
        Assert.Matches(@"^1:59:[45]\d$", gift.timelabel.text);
        Click(gift);
        Assert.Equal(1400, Coins);

        // Closed, then started again two hours later.
        Host.SendApplicationQuit();
        // LastOpenSecond is parsed as ticks, so subtracting two hours of ticks makes the last exit
        // two hours old before the restart.
        var exit = long.Parse(BaseDataBase.SharedDataBase.GetString("LastOpenSecond"));
        BaseDataBase.SharedDataBase.SetString("LastOpenSecond", (exit - TimeSpan.FromHours(2).Ticks).ToString());
        Host.Reset(dataPath);
        Application.LoadLevel(SceneName.home);
        Host.Run(1);
        gift = GiftButton(out coin, out cube);
        Host.Run(2);
        // After the restart the cooldown is over and the gift is offered again, though the app was
        // closed the whole time.
        Assert.False(FreeGiftController.Instance.IsCDing);
        Assert.True(gift.getGiftLabel.gameObject.activeSelf);
    }

    // A new Home scene holding the package offers that HomeIfShowPackageController presents.
    static HomeIfShowPackageController HomeWithOffers()
    {
        Application.LoadLevel(SceneName.home);
        Host.Run(1);
        var offer = Place<HomeIfShowPackageController>("HomeIfShowPackage");
        offer.vipVC = On(View<BaseViewController>("VIPOffer"));
        offer.package1VC = On(View<BaseViewController>("Package1"));
        offer.package3VC = On(View<BaseViewController>("Package3"));
        return On(offer);
    }

    static GasolineObjects Gasoline()
    {
        var g = Place<GasolineObjects>("GasolineObjects");
        // Six dots, one per unit, sit under the gasoline object; the private flicker field is
        // filled by name through Set.
        g.gasolineDots = Enumerable.Range(0, 6).Select(i => Widget<UISprite>("Dot" + i)).ToArray();
        foreach (var d in g.gasolineDots) d.transform.parent = g.transform;
        Set(g, "spriteFlicker", g.gameObject.AddComponent<SpriteFlicker>());
        return On(g);
    }

    [Fact]
    public void J22_Gasoline_six_units_one_per_level_back_every_240_s_and_an_offer_at_zero()
    {
        Home();
        MainCamera();
        var dots = Gasoline();
        // A full tank is six units, with every dot active and green.
        Assert.Equal(6, TankGasolineController.Instance.CurrentEnergyCount);
        Assert.True(dots.gasolineDots.All(d => d.gameObject.activeSelf && d.color == Color.green));

        var level = Place<LevelButton>("Level");
        level.tp = level.gameObject.AddComponent<TweenPosition>();
        level.ta = level.gameObject.AddComponent<TweenAlpha>();
        level.lb = Widget<UILabel>("Mission");
        level.locksp = Widget<UISprite>("Lock");
        level.cubeSp = Widget<UISprite>("Cube");
        level.bgSp = Widget<UISprite>("Bg");
        level.gameObject.AddComponent<FontSetter>();
        // InitWithIndex(0) makes this the button for level 0; clicking it spends one unit and
        // loads a level whose name starts with 0_0.
        On(level).InitWithIndex(0);
        Click(level);
        Assert.Equal(5, TankGasolineController.Instance.CurrentEnergyCount);
        Assert.StartsWith("0_0", Application.loadedLevelName);

        // 240 s in half-second frames returns exactly one unit: 5 → 6.
        Host.RunSeconds(240, 0.5f);
        Assert.Equal(6, TankGasolineController.Instance.CurrentEnergyCount);

        var offer = HomeWithOffers();
        dots = Gasoline();
        var use = On(Widget<UseAGasoline>("UseAGasoline"));
        // Six single-frame uses empty the tank. At zero the dots flicker and another ConsumeOnce
        // returns false.
        for (int i = 0; i < 6; i++) Click(use, 1);
        Assert.Equal(0, TankGasolineController.Instance.CurrentEnergyCount);
        Assert.True(dots.GetComponent<SpriteFlicker>().FlickerActived);
        Assert.False(Shown(offer.vipVC));
        Assert.False(TankGasolineController.Instance.ConsumeOnce());
        // The VIP offer appears only after further frames, not at the moment the tank empties.
        Host.Run(10);
        Assert.True(Shown(offer.vipVC));

        // One long frame of 1.5 recharges (time away from the app): the half recharge left over counts.
        Host.Run(1, 360f);
        Assert.Equal(1, TankGasolineController.Instance.CurrentEnergyCount);
        // Worked through: the 360 s frame is 1.5 recharges of 240 s, so it gives one unit and
        // carries 120 s over; 125 s more makes 245 s, past 240, so a second unit arrives.
        Host.RunSeconds(125, 0.5f);
        Assert.Equal(2, TankGasolineController.Instance.CurrentEnergyCount);
    }

    /// <summary>
    /// Polls up to 500 frames with a 5 ms sleep after each, giving server replies time to arrive,
    /// and stops early once done returns true.
    /// </summary>
    static void Until(Func<bool> done) { for (int i = 0; i < 500 && !done(); i++) { Host.Run(1); System.Threading.Thread.Sleep(5); } }

    [Fact]
    public void J23_Exchange_codes_grant_their_reward_through_the_server()
    {
        Home(); var alert = Alert();
        // The net base points at a local server started for the test; Until waits for the
        // NetReceiverCenter to set Common.UrlBase before any code is sent.
        BaseNetReceiver.myUrlBase = GameServer.Start();
        On(Place<NetReceiverCenter>("NetReceiverCenter"));
        Until(() => Common.UrlBase != "");
        var code = Place<ExchangeCodeButton>("ExchangeCode");
        code.label = Widget<UILabel>("Code");
        On(code);

        // COINSTART's grant is asserted equal to the coin_level1 quantity, VIPPASS turns VIP on,
        // and an unknown code shows the failure alert.
        code.label.text = "COINSTART";
        code.TryToGetExchangeCode();
        Until(() => Coins != 1000);
        Assert.Equal(1000 + IAPValues.GetQuantity(ProductID.coin_level1), Coins);
        Assert.Equal("Alt_PuchsSucceed", alert.contentLabelLocalize.key);
        code.label.text = "VIPPASS";
        code.TryToGetExchangeCode();
        Until(() => TankWorldBase.IsVIP);
        Assert.True(TankWorldBase.IsVIP);
        code.label.text = "NOSUCHCODE";
        code.TryToGetExchangeCode();
        Until(() => alert.contentLabelLocalize.key == "Alt_PuchsFailed");
        Assert.Equal("Alt_PuchsFailed", alert.contentLabelLocalize.key);

        // The server is down: nothing is granted and no alert is shown.
        Common.UrlBase = "http://127.0.0.1:1/";
        alert.contentLabelLocalize.key = "";
        code.label.text = "COINSTART";
        code.TryToGetExchangeCode();
        Until(() => false);
        Assert.Equal(11000, Coins);
        Assert.Equal("", alert.contentLabelLocalize.key);
    }

    [Fact]
    public void J24_Server_flags_and_announcement_reach_the_Home_scene()
    {
        Home();
        // Both controllers placed under the center fetch from the server; Until waits for the
        // package flag and the announcement.
        var url = BaseNetReceiver.myUrlBase = GameServer.Start();
        var center = Place<NetReceiverCenter>("NetReceiverCenter");
        new GameObject("IfShowPackage").AddComponent<IfShowPackageController>().transform.parent = center.transform;
        new GameObject("Announcement").AddComponent<AnnouncementController>().transform.parent = center.transform;
        var announce = Place<AnnounceButton>("AnnounceButton");
        announce.announceVC = On(View<BaseViewController>("AnnounceView"));
        announce.announcementLabel = Widget<UILabel>("Announcement");
        On(announce);
        On(center);
        Until(() => IfShowPackageController.Package1Show && AnnouncementController.announcement != null);
        Assert.Equal(url, Common.UrlBase);
        Assert.True(IfShowPackageController.VipShow);
        Assert.False(IfShowPackageController.ReviewMode);
        // Ten more frames let the announce button fill in the text and present its view.
        Host.Run(10);
        Assert.StartsWith("Welcome, commanders!", announce.announcementLabel.text);
        Assert.True(Shown(announce.announceVC));

        var offer = HomeWithOffers();
        // With review mode off, the ReviewModeDisabler leaves its object active.
        var reviewHidden = On(Widget<ReviewModeDisabler>("GiftButton"));
        Host.Run(10);
        Assert.True(Shown(offer.package1VC));
        Assert.True(IfShowPackageController.package1Showed);
        Assert.True(reviewHidden.gameObject.activeSelf);

        // The version under review: back in the app, the server's review mode hides what it disables.
        string folder = GameServer.DataFolder;
        // The server reads its flags from a temporary folder whose file turns vip off and review
        // mode on; the old folder is put back in finally, so later tests see the usual data.
        GameServer.DataFolder = Directory.CreateDirectory(Path.Combine(dataPath, "server")).FullName;
        File.WriteAllText(Path.Combine(GameServer.DataFolder, "showpackage.txt"), "vip,0;reviewMode,1");
        try
        {
            Assert.NotNull(SystemEventController.SharedSystemEventController);
            // Resuming the app asks the server for its flags again.
            Host.SendApplicationPause(false);
            Until(() => IfShowPackageController.ReviewMode);
        }
        finally { GameServer.DataFolder = folder; }
        // A ReviewModeDisabler placed now disables its own object while ReviewMode holds.
        Assert.False(On(Place<ReviewModeDisabler>("GiftButton")).gameObject.activeSelf);
    }

    static ShareButton ShareButton(ShareButton.ButtonType type)
    {
        // Each button gets an Animation with a 0.2 s Open clip, driven through AniController; the
        // reopen check at the end depends on it.
        var b = Place<ShareButton>(type.ToString());
        var ani = b.gameObject.AddComponent<Animation>();
        ani.clip = new AnimationClip { name = "Open", length = 0.2f };
        b.ani = new AniController { ani = ani };
        b.buttonType = type;
        return b;
    }

    [Fact]
    public void J25_Share_buttons_follow_the_language_and_reach_ShareSDK_and_the_leaderboard()
    {
        Home();
        // With the language set to Chinese, the view shows QQ, WeiXin and WeiXin circle and hides
        // Twitter, Facebook and WhatsApp.
        Localization.language = "中文";
        var view = View<ShareViewController>("ShareView");
        view.gamecenter = ShareButton(global::ShareButton.ButtonType.GameCenter);
        view.twitter = ShareButton(global::ShareButton.ButtonType.Twitter);
        view.facebook = ShareButton(global::ShareButton.ButtonType.FaceBook);
        view.whatsapp = ShareButton(global::ShareButton.ButtonType.Whatsapp);
        view.line = ShareButton(global::ShareButton.ButtonType.Line);
        view.qq = ShareButton(global::ShareButton.ButtonType.QQ);
        view.weixin = ShareButton(global::ShareButton.ButtonType.WeiXin);
        view.weixinCircle = ShareButton(global::ShareButton.ButtonType.WeiXinCircle);
        On(view).PresentView(true);
        Host.Run(10);
        Assert.True(view.qq.gameObject.activeSelf && view.weixin.gameObject.activeSelf && view.weixinCircle.gameObject.activeSelf);
        Assert.False(view.twitter.gameObject.activeSelf || view.facebook.gameObject.activeSelf || view.whatsapp.gameObject.activeSelf);

        Click(view.qq);
        // Single fails unless exactly one share reached ShareSDK. That share carries the localized
        // ShareContent text, an image saved as ShareTexture.png under dataPath, and the app
        // download URL.
        var share = cn.sharesdk.unity3d.ShareSDK.shares.Single();
        Assert.Equal(cn.sharesdk.unity3d.PlatformType.QQ, share.platform);
        Assert.Equal(Localization.Get("ShareContent"), share.text);
        Assert.StartsWith("我在玩变形坦克", share.text);
        Assert.Equal(Path.Combine(dataPath, "ShareTexture.png"), Path.GetFullPath(share.imagePath));
        Assert.True(File.Exists(share.imagePath));
        Assert.Equal(AccountIDManager.appDownloadURL, share.url);

        // The Game Center button opens the leaderboard exactly once.
        Click(On(view.gamecenter));
        Assert.Equal(1, Social.leaderboardShown);

        // Reopened while its close animation still plays, a button stays once it has opened.
        view.qq.OpenButton(false);
        Host.Run(2);
        view.qq.OpenButton(true);
        Host.RunSeconds(1);
        Assert.True(view.qq.gameObject.activeSelf);
    }
}
