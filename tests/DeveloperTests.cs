using UnityEngine;
using Xunit;

public class DeveloperTests : GameTest
{
    [Fact]
    public void J43_Develop_mode_resets_the_DB_then_continues_and_test_modes_add_coins_and_unlock_all()
    {
        MainCamera();
        var start = Place<StartSceneController>("StartSceneController");
        start.developModeUI = new GameObject("DevelopModeUI");
        start.developModeUI.SetActive(false);
        var reset = Place<DevelopModeSetter>("Reset");
        var resume = Place<DevelopModeSetter>("Continue");
        resume.buttonType = DevelopModeSetter.ButtonType.Continue;
        resume.startSceneController = start;
        reset.gameObject.SetActive(true);
        resume.gameObject.SetActive(true);
        start.gameObject.SetActive(true);
        DataBaseController.SetCoinCount(42);
        Host.Run(1);
        Assert.True(start.developModeUI.activeSelf);

        reset.SendMessage("OnClick");
        Assert.Equal(-1, DataBaseController.GetCoinCount());
        resume.SendMessage("OnClick");
        Host.RunSeconds(2.1f);
        Assert.Equal("Home", Application.loadedLevelName);
        Assert.True(TankWorldBase.DevelopMode);

        new GameObject("TestMode").AddComponent<TestModeUnlockAllLevelAndTank>();
        new GameObject("Coins").AddComponent<TestModeAddCoins>();
        Host.Run(1);
        Assert.Equal(400000, DataBaseController.GetCoinCount());
        Assert.Equal(20000, DataBaseController.GetCubeCount());
        Assert.True(DataBaseController.IfStageLevelUnlocked(1, 2));
        Assert.True(DataBaseController.IfTankUnlocked(TankType.SpaceTank));

        new GameObject("Example").AddComponent<Example>();   // the analytics sample's two buttons, clicked in turn
        Host.Run(1);
        Umeng.Analytics.events.Clear();
        foreach (var click in new[] { new Vector2(400, 150), new Vector2(200, 380), new Vector2(700, 150) })
        {
            Input.SetMouse(new Vector3(click.x, Screen.height - click.y));
            Input.SetMouseButton(0, true);
            Host.Run(1);
            Input.SetMouseButton(0, false);
            Host.Run(1);
        }
        Assert.Equal(new[] { "StartLevel,your level name", "FinishLevel,your level name" }, Umeng.Analytics.events);
    }
}
