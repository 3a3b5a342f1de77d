/*
 * Drives the battle scene's pause view and level buttons through simulated clicks and checks their
 * effect on the loaded level, time scale, touch input, game state, gasoline count and the home
 * scene's static state. Battle loads a level and builds a fresh scene controller each time, Paused
 * places the pause view and clicks the pause button, and Click places one GameSceneButton, sends
 * it OnClick and runs two frames. Both tests chain several level loads, so each step's
 * expectations build on the gasoline count left by the one before.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class PauseTests : GameTest
{
    /// <summary>
    /// Replaced by every Battle call; Paused hands it to the pause button's GoToViewButton, so it
    /// always refers to the latest scene's controller.
    /// </summary>
    BaseViewControlCenter center;

    // The battle scene of a level as far as its pause and level buttons need it: camera, scene controller with EasyTouch.
    void Battle(string level)
    {
        // An empty level name means nothing has been loaded yet in this run, so the start scene
        // controller runs only before the first Battle.
        if (Application.loadedLevelName == "")
        {
            Place<StartSceneController>("StartSceneController").gameObject.SetActive(true);   // the game's first start writes its data
            Host.Run(1);
        }
        Application.LoadLevel(level);
        Host.Run(1);
        MainCamera();
        var gsc = Place<GameSceneController>("GameSceneController");
        gsc.gameObject.AddComponent<EasyTouch>();
        center = gsc.viewControlCenter = gsc.gameObject.AddComponent<BaseViewControlCenter>();
        // Activated only after EasyTouch and the view control center are attached, so both exist
        // when the controller wakes.
        gsc.gameObject.SetActive(true);
        Host.Run(1);
    }

    static GameObject Button(GameSceneButton.ButtonType type)
    {
        // Each call places a new button, so repeated clicks never reuse an earlier one.
        var b = Place<GameSceneButton>(type.ToString());
        b.buttonType = type;
        b.gameObject.SetActive(true);
        return b.gameObject;
    }

    // Clicks a button and runs the frames in which the level loader does its work.
    static void Click(GameSceneButton.ButtonType type)
    {
        Button(type).SendMessage("OnClick");
        Host.Run(2);
    }

    static bool TouchOn
    {
        // Reads EasyTouch's non-public instance field "enable" by reflection on the current
        // EasyTouch.instance, to tell whether touch input is on.
        get { return (bool)typeof(EasyTouch).GetField("enable", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(EasyTouch.instance); }
    }

    /// <summary>
    /// Restart and next are expected to cost one each; quit and upgrade cost none.
    /// </summary>
    static int Gasoline { get { return TankGasolineController.Instance.CurrentEnergyCount; } }

    // The pause view, and the pause button (it also shows the view) clicked.
    PauseViewController Paused()
    {
        var pv = Place<PauseViewController>("PauseView");
        pv.tweenTarget = new GameObject("PausePanel");
        // The panel starts hidden with its fade disabled; the assertion below shows that the pause
        // click activates it.
        pv.tweenTarget.AddComponent<TweenAlpha>().enabled = false;   // the panel fades in and out
        pv.tweenTarget.SetActive(false);
        pv.restartButton = new GameObject("Restart");
        pv.grid = new GameObject("Grid").AddComponent<UIGrid>();
        pv.gameObject.SetActive(true);
        var pause = Button(GameSceneButton.ButtonType.PauseButton);
        var go = pause.AddComponent<GoToViewButton>();
        go.targetView = pv;
        go.controlCenter = center;
        // SendMessage reaches every component on the object, so this one click drives both the
        // GameSceneButton and the GoToViewButton.
        pause.SendMessage("OnClick");
        Host.Run(1);
        Assert.True(pv.tweenTarget.activeSelf);
        return pv;
    }

    [Fact]
    public void J40_PauseAndLevelButtons()
    {
        Battle("0_1");
        var pv = Paused();
        Assert.True(pv.restartButton.activeSelf);
        // Pausing freezes time, turns EasyTouch off and sets the static game state to paused.
        Assert.Equal(0f, Time.timeScale);
        Assert.False(TouchOn);
        Assert.Equal(GameSceneController.GameState.paused, GameSceneController.gameState);

        // Resume restores time scale and state within the click itself, but touch input is still
        // off after one frame and on only after the second.
        Button(GameSceneButton.ButtonType.ResumeButton).SendMessage("OnClick");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(GameSceneController.GameState.playing, GameSceneController.gameState);
        Host.Run(1);
        Assert.False(TouchOn);
        Host.Run(1);
        Assert.True(TouchOn);

        int gas = Gasoline;
        Click(GameSceneButton.ButtonType.Restart);
        Assert.Equal("0_1", Application.loadedLevelName);
        Assert.Equal(gas - 1, Gasoline);
        // The controller placed by Battle is gone after the reload, so Battle runs again before
        // the next button.
        Assert.Null(GameObject.Find("GameSceneController"));   // the level was loaded anew

        Battle("0_1");
        Click(GameSceneButton.ButtonType.Next);
        Assert.Equal("0_2", Application.loadedLevelName);
        Assert.Equal(gas - 2, Gasoline);

        Battle("0_3");
        Click(GameSceneButton.ButtonType.Quit);
        // Quitting from "0_3" goes home with the level view to open at stage 0, level 3.
        Assert.Equal(SceneName.home, Application.loadedLevelName);
        Assert.Equal(HomeSceneController.State.GotoLevelView, HomeSceneController.state);
        Assert.Equal(0, HomeSceneController.stage);
        Assert.Equal(3, HomeSceneController.level);

        Battle("0_2");
        Click(GameSceneButton.ButtonType.Upgrade);
        Assert.Equal(SceneName.home, Application.loadedLevelName);
        Assert.Equal(HomeSceneController.State.GotoUpgradeView, HomeSceneController.state);
        Assert.Equal(2, HomeSceneController.level);
        // Upgrade from "0_2" records level 2 and leaves gasoline at the count before, still two
        // below the start.
        Assert.Equal(gas - 2, Gasoline);
    }

    [Fact]
    public void Out_of_gasoline_restart_and_next_go_home_and_random_battles_hide_restart_and_quit_to_the_random_stage()
    {
        Battle("0_2");
        TankGasolineController.Instance.CurrentEnergyCount = 0;
        // With zero gasoline restart doesn't reload the level: it goes home with
        // ForceGotoLevelView for level 2, and the count stays 0.
        Click(GameSceneButton.ButtonType.Restart);
        Assert.Equal(SceneName.home, Application.loadedLevelName);
        Assert.Equal(HomeSceneController.State.ForceGotoLevelView, HomeSceneController.state);
        Assert.Equal(2, HomeSceneController.level);
        Assert.Equal(0, Gasoline);

        Battle("0_1");
        // Next from "0_1" with no gasoline also goes home, recording level 1, the level just
        // played.
        Click(GameSceneButton.ButtonType.Next);
        Assert.Equal(SceneName.home, Application.loadedLevelName);
        Assert.Equal(HomeSceneController.State.GotoLevelView, HomeSceneController.state);
        Assert.Equal(1, HomeSceneController.level);

        // In the random battle "R0_0" the pause view hides restart, and next goes home to the
        // random stage view without spending gasoline.
        Battle("R0_0");
        var pv = Paused();
        Assert.False(pv.restartButton.activeSelf);
        Click(GameSceneButton.ButtonType.Next);
        Assert.Equal(SceneName.home, Application.loadedLevelName);
        Assert.Equal(HomeSceneController.State.GotoStageViewRandom, HomeSceneController.state);
        Assert.Equal(0, Gasoline);
    }
}
