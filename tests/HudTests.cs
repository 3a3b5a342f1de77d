using UnityEngine;
using Xunit;

public class HudTests : GameTest
{
    static UISprite Sprite(string name) { return new GameObject(name).AddComponent<UISprite>(); }

    static void Touch(params Touch[] touches) { Input.SetTouches(touches); Host.Run(1); }

    static Touch T(int id, Vector2 p, TouchPhase phase) { return new Touch { fingerId = id, position = p, phase = phase }; }

    SkillTankBody tank;
    SkillUISetter setter;
    Camera cam;

    // The battle scene of stage 0 (FireTank): ground, scene controller with EasyTouch, the player's tank
    // under its spawn root, the skill icons with their setter, and the main camera pitched 45 degrees with SmoothFollow.
    SkillUI[] Battle()
    {
        Application.LoadLevel("0_1");
        Host.Run(1);
        BattleScene().gameObject.SetActive(true);
        var root = new GameObject("PlayerTankSpawnRoot").AddComponent<GameOverDetector>();
        root.gameOvered = true;   // no game over here
        tank = TankWorldBase.InstantiateResourceAndSetRoot("0PlayerTanks/FireTank", root.transform).GetComponent<SkillTankBody>();
        tank.GetComponent<Rigidbody>().useGravity = false;
        var icons = new SkillUI[2];
        for (int i = 0; i < 2; i++)
        {
            icons[i] = Place<SkillUI>("Skill" + (i + 1));
            icons[i].skillSprite = icons[i].gameObject.AddComponent<UISprite>();
            icons[i].index = (SkillUI.SkillIndex)(i + 1);
            icons[i].gameObject.SetActive(true);
        }
        setter = Place<SkillUISetter>("SkillUISetter");
        foreach (var f in new[] { "tankShell", "tankShellAlert", "firstSkill", "firstSkillAlert", "secondSkill", "secondSkillAlert" })
            Set(setter, f, Sprite(f));
        setter.gameObject.SetActive(true);
        var follow = Place<SmoothFollow>("Main Camera");
        follow.tag = "MainCamera";
        cam = follow.gameObject.AddComponent<Camera>();
        follow.transform.rotation = Quaternion.Euler(45, 0, 0);
        follow.gameObject.SetActive(true);
        Host.Run(2);
        return icons;
    }

    // A swipe up from the ground point p: the first skill.
    void SwipeUp(Vector3 p)
    {
        var from = (Vector2)cam.WorldToScreenPoint(p);
        Touch(T(0, from, TouchPhase.Began));
        Touch(T(0, from + new Vector2(0, 150), TouchPhase.Ended));
    }

    [Fact]
    public void J42_CameraAndSkillHud()
    {
        var icons = Battle();
        // The HUD shows the FireTank's two skill icons; the camera sits 15 up and 15 behind the tank.
        Assert.Equal("FireTankSkill1", icons[0].skillSprite.spriteName);
        Assert.Equal("FireTankSkill2", icons[1].skillSprite.spriteName);
        AssertNear(tank.transform.position + new Vector3(0, 15, -15), cam.transform.position);

        // The tank drives off: within two seconds the camera has caught up, still behind it at its height.
        tank.transform.position = new Vector3(20, 3, 30);
        Host.Run(1);
        Assert.True(Vector3.Distance(cam.transform.position, new Vector3(20, 18, 15)) > 1f);   // easing, not jumping
        Host.RunSeconds(2f);
        AssertNear(new Vector3(20, 18, 15), cam.transform.position);

        // Swipe up on the ground: the first skill cools down (3.2 s) and its icon fills with the cooldown.
        SwipeUp(tank.transform.position + new Vector3(8, -3, 0));
        Assert.True(tank.firstSkillTimeCD.isCDing);
        Assert.InRange(setter.firstSkill.fillAmount, 0f, 0.1f);
        Host.RunSeconds(1.6f);
        Assert.InRange(setter.firstSkill.fillAmount, 0.4f, 0.6f);
        Assert.Equal(1f, setter.secondSkill.fillAmount);   // the other skill untouched
        SwipeUp(tank.transform.position + new Vector3(-8, 0, 0));   // again while cooling: the alert flashes
        Assert.True(setter.firstSkillAlert.enabled);
        Host.RunSeconds(0.6f);
        Assert.False(setter.firstSkillAlert.enabled);
        Host.RunSeconds(1.2f);
        Assert.False(tank.firstSkillTimeCD.isCDing);
        Assert.Equal(1f, setter.firstSkill.fillAmount);

        // A second camera with PinchWheelZoom (on Android: two fingers): spreading them from 200 to 400 pixels
        // halves its distance to the tank; pinching them far in is held at maxDis (15).
        cam.GetComponent<SmoothFollow>().enabled = false;
        var zoom = new GameObject("ZoomCamera").AddComponent<PinchWheelZoom>();
        zoom.target = tank.transform;
        zoom.transform.position = tank.transform.position + new Vector3(0, 0, -10);
        Touch(T(1, new Vector2(300, 300), TouchPhase.Began), T(2, new Vector2(500, 300), TouchPhase.Began));
        Touch(T(1, new Vector2(200, 300), TouchPhase.Moved), T(2, new Vector2(600, 300), TouchPhase.Moved));
        Assert.Equal(5f, Vector3.Distance(zoom.transform.position, tank.transform.position), 2);
        Touch(T(1, new Vector2(390, 300), TouchPhase.Moved), T(2, new Vector2(410, 300), TouchPhase.Moved));
        Assert.Equal(15f, Vector3.Distance(zoom.transform.position, tank.transform.position), 2);
        Touch(T(1, new Vector2(390, 300), TouchPhase.Ended), T(2, new Vector2(410, 300), TouchPhase.Ended));

        // In the editor the mouse wheel zooms instead: a step of 0.1 brings it a tenth closer.
        Host.Platform = RuntimePlatform.WindowsEditor;
        Input.SetAxis("Mouse ScrollWheel", 0.1f);
        Host.Run(1);
        Assert.Equal(13.5f, Vector3.Distance(zoom.transform.position, tank.transform.position), 1);
    }

    [Fact]
    public void Revived_tank_takes_over_the_skill_icons()
    {
        Battle();
        var old = tank;
        old.Health = 0;   // killed
        Host.RunSeconds(1.5f);
        ReviveController.playerTankRoot = GameObject.Find("PlayerTankSpawnRoot").transform;
        ReviveController.CreateANewTank();   // what the revive view does on the player's choice
        Host.Run(1);
        tank = ReviveController.playerTankRoot.GetChild(0).GetComponent<SkillTankBody>();
        Assert.NotSame(old, tank);
        tank.GetComponent<Rigidbody>().useGravity = false;
        tank.transform.position = Vector3.zero;
        Host.RunSeconds(3.5f);   // invincibility over, camera caught up
        SwipeUp(new Vector3(8, 0, 0));
        Assert.True(tank.firstSkillTimeCD.isCDing);
        Host.RunSeconds(1.6f);
        Assert.InRange(setter.firstSkill.fillAmount, 0.4f, 0.6f);
    }

    static void AssertNear(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 0.1f, "expected " + expected + ", got " + actual);
    }
}
