/*
 * Checks systems the whole game shares: saving through BaseDataBase across restarts, scene loading
 * behind a fading mask, background music, quality levels, language switching, and what pause,
 * resume and quit save and restore. Restart imitates a new process by resetting the host over the
 * same dataPath and restoring GameTest's statics, so only what reached disk survives. Most tests
 * run frames with Host.Run or Host.RunSeconds, then read saved values, component state or recorded
 * platform calls such as reported scores and opened URLs.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

public class SystemTests : GameTest
{
    // A new process on the same device: clean engine and statics, same persistent-data folder.
    void Restart()
    {
        Host.Reset(dataPath);
        // RestoreStatics is private to GameTest and is reached by reflection.
        typeof(GameTest).GetMethod("RestoreStatics", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
    }

    [Fact]
    public void J2_Saved_values_survive_a_restart_and_a_damaged_DB_is_set_aside()
    {
        Assert.NotNull(SystemEventController.SharedSystemEventController);   // what BaseSceneController.Start creates
        DataBaseController.SetCoinCount(777);
        DataBaseController.SetStageUnlocked(2, true);
        DataBaseController.SetCurrentTank(TankType.AegisTank);
        DataBaseController.SetIAPPrice("vip", "1,99 €");   // a store price written with a decimal comma
        // The pause writes the values to disk before the restart.
        Host.SendApplicationPause(true);

        Restart();
        Assert.Equal(777, DataBaseController.GetCoinCount());
        Assert.True(DataBaseController.IfStageUnlocked(2));
        Assert.Equal(TankType.AegisTank, DataBaseController.GetCurrentTank());
        Assert.Equal("1,99 €", DataBaseController.GetIAPPrice("vip"));

        // Damaged file: copied to DBSick, the store starts empty and the Start scene still boots.
        File.WriteAllText(BaseDataBase.DBFileName, "not a save file");
        Restart();
        MainCamera();
        Place<StartSceneController>("StartSceneController").gameObject.SetActive(true);
        // After 2.1 s the start delay is over; DBSick holds exactly the text that was written, and
        // coins read the default 1000 again.
        Host.RunSeconds(2.1f);
        Assert.Equal("not a save file", File.ReadAllText(BaseDataBase.DBSickFileName));
        Assert.Equal("Home", Application.loadedLevelName);
        Assert.Equal(1000, DataBaseController.GetCoinCount());
    }

    [Fact]
    public void J2_PlayerPrefsDataBase_and_BelrevioDB_round_trip_across_a_restart()
    {
        // Both stores run the same round trip: write, save, restart, re-create and read back,
        // including a string with a comma and a non-ASCII symbol.
        foreach (var make in new Func<BaseDataBase>[] { () => new PlayerPrefsDataBase(), () => new BelrevioDB() })
        {
            var db = make();
            db.SetInt("Coins", 1234);
            db.SetBool("Stage1Unlocked", true);
            db.SetString("CurrentTank", "SpaceTank");
            db.SetString("IAP_vip", "1,99 €");
            db.SaveDB();

            Restart();
            db = make();
            Assert.Equal(1234, db.GetInt("Coins"));
            Assert.True(db.GetBool("Stage1Unlocked"));
            Assert.Equal("SpaceTank", db.GetString("CurrentTank"));
            Assert.Equal("1,99 €", db.GetString("IAP_vip"));
            // A key that was never set reports false from HasKey.
            Assert.False(db.HasKey("Nothing"));
        }
    }

    [Fact]
    public void J3_LoadScene_fades_the_mask_in_then_loads_and_without_a_mask_loads_at_once()
    {
        MainCamera();
        var mask = Place<MaskController>("MaskController");
        var target = new GameObject("Mask");
        mask.maskSp = target.AddComponent<UISprite>();
        var fade = target.AddComponent<TweenAlpha>();
        // The tween starts disabled with tweenFactor 1, that is at its end value; it runs from 0
        // to 1 over 0.5 s.
        fade.from = 0; fade.to = 1; fade.duration = 0.5f; fade.tweenFactor = 1; fade.enabled = false;
        mask.tweenTarget = target;
        mask.gameObject.SetActive(true);

        Host.RunSeconds(1f);                       // the scene starts: the mask fades out and hides
        Assert.False(target.activeSelf);
        Assert.Equal(0f, mask.maskSp.alpha);

        LoadSceneController.LoadScene("Home");
        // At 0.3 s into the 0.5 s fade the alpha is part way (0.3–0.9) and nothing has loaded; by
        // 0.6 s in total the fade is done and Home has loaded.
        Host.RunSeconds(0.3f);
        Assert.True(target.activeSelf);
        Assert.InRange(mask.maskSp.alpha, 0.3f, 0.9f);
        Assert.Equal("", Application.loadedLevelName);
        Host.RunSeconds(0.3f);
        Assert.Equal("Home", Application.loadedLevelName);

        // Home's own camera and no mask: the next load happens on the next frame.
        MainCamera();
        // With no MaskController in the new scene there is no fade to wait for.
        LoadSceneController.LoadScene("1_2");
        Host.Run(1);
        Assert.Equal("1_2", Application.loadedLevelName);
    }

    [Fact]
    public void J4_Music_button_toggles_music_and_each_scene_plays_its_track()
    {
        Application.LoadLevel("Home");
        Host.Run(1);
        var music = BGMusicController.SharedBGMusicController;
        Host.Run(1);
        Assert.True(music.homeSceneSound.isPlaying);

        var button = Place<BGMusicButton>("BGMusicButton");
        button.sprite = Child<UISprite>(button, "Sprite");
        button.gameObject.SetActive(true);
        Assert.Equal("Horn", button.sprite.spriteName);

        // Each click flips the saved music setting, the horn sprite and whether the sounds play.
        button.SendMessage("OnClick");
        Assert.False(DataBaseController.IfBGMusicOpen());
        Assert.Equal("HornClose", button.sprite.spriteName);
        Assert.False(music.homeSceneSound.isPlaying);
        Assert.DoesNotContain(music.playSceneSounds, s => s.isPlaying);

        button.SendMessage("OnClick");
        Assert.True(DataBaseController.IfBGMusicOpen());
        Assert.Equal("Horn", button.sprite.spriteName);
        Assert.True(music.homeSceneSound.isPlaying);

        // Loading a battle level stops the Home track and starts the first play track.
        Application.LoadLevel("1_2");
        Host.Run(1);
        Assert.False(music.homeSceneSound.isPlaying);
        Assert.True(music.playSceneSounds[0].isPlaying);
        Host.RunSeconds(121f);                     // the first track ends: the playlist moves on
        Assert.True(music.playSceneSounds[1].isPlaying);
    }

    [Fact]
    public void J5_Quality_level_reaches_every_setter()
    {
        var quality = QualityController.SharedQualityController;
        var cam = Place<CameraQualitySetter>("Main Camera");
        var blur = cam.gameObject.AddComponent<UnityStandardAssets.ImageEffects.BlurOptimized>();
        // The private blur field is filled by name through Set.
        Set(cam, "blur", blur);
        var shadows = Place<QualitySetter>("QualitySetter");
        shadows.shadowDistance = 20f;
        var universal = Place<UniversalQualitySetter>("UniversalQualitySetter");
        universal.lowLevelDisableObjects = new[] { new GameObject("Grass") };
        universal.middleLevelDisableObjects = new[] { new GameObject("Reflections") };
        var up = Place<QSetTest>("QualityUp");
        up.up = true;
        foreach (var c in new Component[] { cam, shadows, universal, up }) c.gameObject.SetActive(true);
        Host.Run(1);

        // Level 4 gives downsample 1 and 2 iterations, keeps the shadow distance of 20 and leaves
        // the middle-level objects on.
        QualityController.SetQuality(4);
        Assert.Equal(1, blur.downsample);
        Assert.Equal(2, blur.blurIterations);
        Assert.Equal(20f, QualitySettings.shadowDistance);
        Assert.True(universal.middleLevelDisableObjects[0].activeSelf);

        QualitySettings.shadowDistance = 150f;     // as a level preset of the engine would
        // Level 1 gives downsample 2 and 1 iteration and turns the low-level objects off;
        // QualitySetter puts the shadow distance back to its own 20.
        QualityController.SetQuality(1);
        Assert.Equal(1, QualitySettings.GetQualityLevel());
        Assert.Equal(2, blur.downsample);
        Assert.Equal(1, blur.blurIterations);
        Assert.False(universal.lowLevelDisableObjects[0].activeSelf);
        Assert.Equal(20f, QualitySettings.shadowDistance);

        // Each click of the up button raises the level by one, from 1 to 3, where the blur goes
        // back to downsample 1.
        up.SendMessage("OnClick");
        up.SendMessage("OnClick");
        Assert.Equal(3, QualitySettings.GetQualityLevel());
        Assert.Equal(1, blur.downsample);
    }

    [Fact]
    public void J6_English_button_relabels_refonts_prefixes_and_picks_the_trailer()
    {
        Localization.language = "中文";
        var label = Place<UILabel>("Label");
        // The label starts on the Chinese bitmap font, so the switch to the En font can be seen.
        label.bitmapFont = Resources.Load<UIFont>(ResourcePath.bmFontRoot + "Cn");
        label.gameObject.AddComponent<UILocalize>().key = "Alt_MissionNotUnlock";
        label.gameObject.AddComponent<FontSetter>().lineSpace = 4;
        // AdditionLabel puts androidStr in front of the localized text, as the asserted "* "
        // prefix shows.
        label.gameObject.AddComponent<AdditionLabel>().androidStr = "* ";
        label.gameObject.SetActive(true);
        var trailer = Place<PlayerShowButton>("PlayerShowButton");
        trailer.gameObject.SetActive(true);

        var view = Place<SelectLanguageViewController>("SelectLanguageView");
        view.uiScrollView = Child<UIScrollView>(view, "ScrollView");
        view.scrollViewRoot = Child<UIGrid>(view.uiScrollView, "Grid").transform;
        var item = Child<LanguageSelectButton>(view.scrollViewRoot, "Item");
        item.sp = Child<UISprite>(item, "Bg");
        item.lb = Child<UILabel>(item, "Name");
        view.baseItem = item;
        view.staticItems = new BaseScrollViewItem[0];
        view.gameObject.SetActive(true);
        Host.Run(1);
        // In Chinese, the trailer button opens the first of the two URLs checked at the end.
        trailer.SendMessage("OnClick");
        Assert.Equal("* 该任务尚未解锁。", label.text);

        view.PresentView(true);
        var buttons = view.scrollViewRoot.GetComponentsInChildren<LanguageSelectButton>();
        // The view lists one button per known language, in the same order; the chosen button turns
        // black and the others white.
        Assert.Equal(Localization.knownLanguages, buttons.Select(b => b.lb.text));
        var english = buttons.First(b => b.lb.text == "English");
        english.SendMessage("OnClick");
        Assert.All(buttons, b => Assert.Equal(b == english ? Color.black : Color.white, b.sp.color));
        trailer.SendMessage("OnClick");

        // After English is chosen, the label has English text, the En font at size 70 and the
        // FontSetter's lineSpace as spacingY; the trailer then opens the second URL.
        Assert.Equal("English", Localization.language);
        Assert.Equal("* This mission is locked.", label.text);
        Assert.Equal("En", label.bitmapFont.name);
        Assert.Equal(70, label.fontSize);
        Assert.Equal(4, label.spacingY);
        Assert.Equal(new[] { "https://video.example/trailer_cn", "https://video.example/trailer_en" }, Host.OpenedURLs);
    }

    [Fact]
    public void J7_Quit_saves_gasoline_and_score_then_the_next_start_recharges_and_resume_checks_bonus_and_packages()
    {
        Assert.NotNull(SystemEventController.SharedSystemEventController);
        Host.SendApplicationPause(true);           // before any battle the score is 0
        Host.SendApplicationPause(false);
        var gasoline = TankGasolineController.Instance;
        // Three uses leave 3 of the 6 units.
        for (int i = 0; i < 3; i++) gasoline.ConsumeOnce();
        DataBaseController.SetScore(4321);
        Host.RunSeconds(50f);
        Host.SendApplicationPause(true);           // the player leaves the app for a while (saves 50 s)
        Host.SendApplicationPause(false);
        Host.RunSeconds(50f);
        DataBaseController.SetScore(4500);
        Host.SendApplicationPause(true);           // the device pauses the app before it quits (saves 100 s)
        Host.SendApplicationQuit();
        // Each pause reports the current score, so the three pauses give 0, 4321 and 4500; the
        // quit that follows a pause adds no fourth report.
        Assert.Equal(new[] { 0L, 4321, 4500 }, Social.reportedScores.Select(r => r.Key));

        Restart();
        Assert.Equal(3, DataBaseController.GetEnergylikeCount("TankGasoline"));
        // Right after the restart, the time since exit is near zero and the saved recharge time is
        // the 100 s counted before the quit.
        Assert.InRange(DataBaseController.GetSecondSinceExit(), 0, 5);
        Assert.InRange(DataBaseController.GetEnergyLikeTimeRemaining("TankGasoline"), 99f, 100f);
        // The last exit is moved 480 s into the past, in ticks, before the gasoline controller is
        // fetched again and runs a frame.
        BaseDataBase.SharedDataBase.SetString("LastOpenSecond", (DateTime.UtcNow.Ticks - 480 * TimeSpan.TicksPerSecond).ToString());
        gasoline = TankGasolineController.Instance;
        Host.Run(1);
        Assert.Equal(5, gasoline.CurrentEnergyCount);       // 480 s closed + 100 s counted = two units

        // Resume after a night away: the daily bonus is due again and the package flags are asked anew.
        Assert.NotNull(SystemEventController.SharedSystemEventController);
        Common.UrlBase = GameServer.Start();
        Place<DailyBonusController>("DailyBonusController").gameObject.SetActive(true);
        Place<IfShowPackageController>("IfShowPackageController").gameObject.SetActive(true);
        Host.Run(1);
        // Day one is already taken and the streak began yesterday, so resuming makes the next day
        // due.
        DataBaseController.SetDailyBonusDayGot(0, true);
        var yesterday = DateTime.Now.AddDays(-1);
        DataBaseController.SetDailyBonusFirstLogDay(new SimpleDate(yesterday.DayOfYear, yesterday.Year));
        HomeSceneController.shouldOpenDialyBonusView = false;
        IfShowPackageController.package1Showed = true;
        bool answered = false;
        // The handler marks when the server's package answer arrives; the loop below polls up to
        // 500 frames for it.
        IfShowPackageController.onGetIfShowPackage += () => answered = true;

        Host.SendApplicationPause(false);
        for (int i = 0; i < 500 && !answered; i++) { Host.Run(1); Thread.Sleep(5); }

        // Resuming raises the streak to 1 and sets the bonus view to open, and the server's answer
        // turns on VipShow and Package1Show.
        Assert.Equal(1, DataBaseController.GetDailyBonusContinuousLogDay());
        Assert.True(HomeSceneController.shouldOpenDialyBonusView);
        Assert.True(answered);
        Assert.True(IfShowPackageController.VipShow);
        Assert.True(IfShowPackageController.Package1Show);
    }
}
