/*
 * Boots the Start scene in the simulated engine and checks what the game does when it first
 * starts. A TestVersion component aimed at the StartSceneController can mark the build expired and
 * stop every load. A normal boot sets the language, writes default save data and loads a scene a
 * little after two seconds. Boot places the camera and the controller, then runs the clock. With
 * newProcess it first resets the host over the same dataPath and restores GameTest statics, so a
 * second boot sees only what was saved to disk.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void J1_Boot_with_TestVersion_today_shows_Expired_and_loads_nothing()
    {
        var start = Place<StartSceneController>("StartSceneController");
        var version = Place<TestVersion>("TestVersion");
        // The label and the target are wired by hand before activation, so TestVersion has
        // somewhere to show its verdict and a controller to act on.
        version.label = new GameObject("Label").AddComponent<UILabel>();
        Set(version, "target", start.gameObject);
        start.gameObject.SetActive(true);
        version.gameObject.SetActive(true);

        // Three seconds is well past the load time that Boot pins down, so an empty
        // loadedLevelName shows the expiry blocked the load, not that the load was still pending.
        Host.RunSeconds(3f);

        Assert.Equal("Expired", version.label.text);
        Assert.True(StartSceneController.expired);
        Assert.Equal("", Application.loadedLevelName);
    }

    // The Start scene without TestVersion: its camera and StartSceneController, then 2 s and a bit.
    void Boot(bool newProcess)
    {
        if (newProcess)
        {
            Host.Reset(dataPath);
            // RestoreStatics is private to GameTest, so it is reached by reflection; static fields
            // such as isFirstTimeOpenGame would otherwise keep their values from the first boot.
            typeof(GameTest).GetMethod("RestoreStatics", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
        }
        MainCamera();
        Place<StartSceneController>("StartSceneController").gameObject.SetActive(true);
        // Splitting the run at 1.9 s pins the scene load to between 1.9 and 2.1 s of play.
        Host.RunSeconds(1.9f);
        Assert.Equal("", Application.loadedLevelName);
        Host.RunSeconds(0.2f);
    }

    [Fact]
    public void J1_Boot_first_run_in_Chinese_saves_defaults_and_loads_0_0_then_Home()
    {
        Host.SystemLanguage = SystemLanguage.Chinese;
        Boot(false);

        Assert.Equal("中文", Localization.language);
        Assert.Equal("0_0", Application.loadedLevelName);
        Assert.True(BaseDataBase.HaseDBExist());
        Assert.Equal("1.0", DataBaseController.GetCurrentVersion());
        Assert.Equal(1000, DataBaseController.GetCoinCount());
        Assert.Equal(5, DataBaseController.GetCubeCount());
        Assert.Equal(4, DataBaseController.GetStageCount());
        Assert.True(DataBaseController.IfStageUnlocked(0));
        Assert.True(DataBaseController.IfStageLevelUnlocked(0, 0));
        // Only the first level of stage 0 starts open.
        Assert.False(DataBaseController.IfStageLevelUnlocked(0, 1));
        Assert.True(DataBaseController.IfTankUnlocked(TankType.FireTank));
        Assert.False(DataBaseController.IfTankUnlocked(TankType.PuppetTank));
        Assert.True(DataBaseController.IfTankShellUnlocked(TankShellType.StandardTankShell));

        // The player earns coins and the next level load saves them; a second start finds the saved
        // version, so it writes no defaults over them and loads Home.
        DataBaseController.SetCoinCount(42);
        // One frame after this level change, the host is reset.
        Application.LoadLevel("0_1");
        Host.Run(1);
        Boot(true);

        Assert.False(TankWorldBase.isFirstTimeOpenGame);
        Assert.Equal(42, DataBaseController.GetCoinCount());
        Assert.Equal("Home", Application.loadedLevelName);
    }
}
