/*
 * Drives developer-only components through the test host and checks what each one does to saved
 * data, scene loading, objects and analytics. The first test follows the start scene's
 * develop-mode buttons. It goes from a reset database into the Home scene, then lets the test-mode
 * components and the analytics sample act. The second test builds a font asset, a turned object
 * and a rigidbody, and checks the sums each component does on them. Both tests set fields on
 * inactive objects from Place, then activate them and run frames so that Awake and Start happen.
 */
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

public class DeveloperTests : GameTest
{
    [Fact]
    public void J43_Develop_mode_resets_the_DB_then_continues_and_test_modes_add_coins_and_unlock_all()
    {
        MainCamera();
        var start = Place<StartSceneController>("StartSceneController");
        // The start controller gets an inactive develop-mode panel; after one frame the test
        // expects the panel active, so showing it is the controller's own step.
        start.developModeUI = new GameObject("DevelopModeUI");
        start.developModeUI.SetActive(false);
        // Reset keeps its default button type; only the Continue setter gets its type and a link
        // to the start controller.
        var reset = Place<DevelopModeSetter>("Reset");
        var resume = Place<DevelopModeSetter>("Continue");
        resume.buttonType = DevelopModeSetter.ButtonType.Continue;
        resume.startSceneController = start;
        reset.gameObject.SetActive(true);
        resume.gameObject.SetActive(true);
        start.gameObject.SetActive(true);
        // A non-default coin count is written first, so the -1 read after the reset can only come
        // from the reset itself.
        DataBaseController.SetCoinCount(42);
        Host.Run(1);
        Assert.True(start.developModeUI.activeSelf);

        reset.SendMessage("OnClick");
        Assert.Equal(-1, DataBaseController.GetCoinCount());
        resume.SendMessage("OnClick");
        // Continue is expected to load Home within 2.1 seconds and to leave develop mode switched
        // on.
        Host.RunSeconds(2.1f);
        Assert.Equal("Home", Application.loadedLevelName);
        Assert.True(TankWorldBase.DevelopMode);

        // Each test-mode component acts within one frame of being added: 400000 coins, 20000
        // cubes, stage 1 level 2 unlocked and SpaceTank unlocked.
        new GameObject("TestMode").AddComponent<TestModeUnlockAllLevelAndTank>();
        new GameObject("Coins").AddComponent<TestModeAddCoins>();
        Host.Run(1);
        Assert.Equal(400000, DataBaseController.GetCoinCount());
        Assert.Equal(20000, DataBaseController.GetCubeCount());
        Assert.True(DataBaseController.IfStageLevelUnlocked(1, 2));
        Assert.True(DataBaseController.IfTankUnlocked(TankType.SpaceTank));

        new GameObject("Example").AddComponent<Example>();   // the analytics sample's two buttons, clicked in turn
        Host.Run(1);
        // Events logged while the sample started are cleared, so only the clicks' events are
        // compared.
        Umeng.Analytics.events.Clear();
        foreach (var click in new[] { new Vector2(400, 150), new Vector2(200, 380), new Vector2(700, 150) })
        {
            // Click points count from the top of the screen and are flipped into mouse
            // coordinates, which count from the bottom.
            Input.SetMouse(new Vector3(click.x, Screen.height - click.y));
            // The button is held down for one frame and released for the next, so press and
            // release fall in separate frames.
            Input.SetMouseButton(0, true);
            Host.Run(1);
            Input.SetMouseButton(0, false);
            Host.Run(1);
        }
        // Three clicks are expected to give exactly these two events, in this order.
        Assert.Equal(new[] { "StartLevel,your level name", "FinishLevel,your level name" }, Umeng.Analytics.events);
    }

    [Fact]
    public void J43_Font_offset_rotation_study_and_tensor_setter_do_their_sums()
    {
        // OffsetChanger writes the font description with every yoffset lowered by 6, negative ones too.
        var font = new TextAsset { name = "OffsetTestFont" };
        // TextAsset has no setter for its bytes, so the private m_bytes field is written through
        // Set. In the expected output, -3 becomes -9 and 12 becomes 6, and every other field is
        // unchanged.
        Set(font, "m_bytes", Encoding.UTF8.GetBytes("char id=65 yoffset=-3 xadvance=10\nchar id=66 yoffset=12 xadvance=9\n"));
        var changer = Place<OffsetChanger>("OffsetChanger");
        changer.fontInfo = font;
        On(changer);
        Host.Run(1);
        // The rewritten description lands in the data folder under the asset's name with a .fnt
        // ending, and it is deleted after the check.
        string path = Application.dataPath + "/OffsetTestFont.fnt";
        Assert.Equal("char id=65 yoffset=-9 xadvance=10\nchar id=66 yoffset=6 xadvance=9\n", File.ReadAllText(path));
        File.Delete(path);

        // StudyRotation stands an object turned any way upright.
        var study = Place<StudyRotation>("Study");
        // Euler(30, 45, 0) tilts the up axis 30 degrees; a dot product above 0.999 means up ends
        // within about 2.6 degrees of world up.
        study.transform.rotation = Quaternion.Euler(30, 45, 0);
        On(study);
        Host.Run(1);
        Assert.True(Vector3.Dot(study.transform.up, Vector3.up) > 0.999f);

        // TensorSetter scales the body's inertia tensor by its factor, and by the new factor when it changes.
        var setter = Place<TensorSetter>("Tensor");
        setter.rb = setter.gameObject.AddComponent<Rigidbody>();
        setter.tensorValueM = 2;
        On(setter);
        Host.Run(1);
        // The factor changes after Start has run, so the setter has to pick up the new value in a
        // later frame for the tensor to reach (3, 3, 3).
        setter.tensorValueM = 3;
        Host.Run(1);
        Assert.Equal(new Vector3(3, 3, 3), setter.rb.inertiaTensor);
    }
}
