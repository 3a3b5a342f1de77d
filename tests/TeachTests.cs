using System.Linq;
using UnityEngine;
using Xunit;
using FinishWay = BaseTeachStep.FinishWay;

public class TeachTests : GameTest
{
    Camera cam;
    ShowHelpGestureController help;

    // The battle level just loaded: camera looking straight down, the scene controller with EasyTouch, a ground,
    // the gesture hints and the player's FireTank from its prefab at the origin.
    FireTank Scene()
    {
        cam = MainCamera();
        cam.transform.position = new Vector3(0, 30, 0);
        cam.transform.rotation = Quaternion.Euler(90, 0, 0);
        BattleScene().gameObject.SetActive(true);
        help = Place<ShowHelpGestureController>("HelpGesture");
        help.swipeUpPt = Hint<BasePlayTween>("SwipeUp");
        help.swipeDownPt = Hint<BasePlayTween>("SwipeDown");
        help.tapGesture = Hint<UIObjectLockWorldObject>("Tap").gameObject;
        help.comeHereArrowPt = Hint<UIObjectLockWorldObject>("Arrow").gameObject;
        help.gameObject.SetActive(true);
        var tank = TankWorldBase.InstantiateResourceAndSetRoot("0PlayerTanks/FireTank").GetComponent<FireTank>();
        Host.Run(2);
        return tank;
    }

    static T Hint<T>(string name) where T : Component
    {
        var go = new GameObject(name);
        go.AddComponent<UIObjectLockWorldObject>();
        var c = go.GetComponent<T>() ?? go.AddComponent<T>();
        if (c is BasePlayTween) ((BasePlayTween)(object)c).tweenTarget = go;
        go.SetActive(false);
        return c;
    }

    // A tutorial step at p, inactive until the step before hands on to it.
    static T Step<T>(string name, FinishWay way, GameObject next, Vector3 p) where T : AdvanceTeachStep
    {
        var s = Place<T>(name);
        s.transform.position = p;
        s.finishWay = way;
        s.nextTeachStep = next;
        s.activeObjects = new GameObject[0];
        return s;
    }

    static void Touch(Vector2 from, Vector2 to)
    {
        Input.SetTouches(new Touch { fingerId = 0, position = from, phase = TouchPhase.Began });
        Host.Run(1);
        Input.SetTouches(new Touch { fingerId = 0, position = to, phase = TouchPhase.Ended });
        Host.Run(1);
        Input.SetTouches();
    }

    [Fact]
    public void J41_TeachStepChain()
    {
        // The teach level: the FireTank demo shows the swipe-up hint, flies the player's tank to its
        // spot, then hands on to a step that finishes after its time and ends into the level's mission.
        Application.LoadLevel("0_1Teach");
        Host.Run(1);
        var tank = Scene();
        Assert.Equal(SceneType.TeachScene, BaseSceneController.GetSceneType());
        var load = Place<LoadPlayLevel>("LoadPlayLevel");       // the teach level ends into its mission
        load.gameObject.AddComponent<MeshRenderer>();
        load.delay = 0.5f;
        var timer = Step<AdvanceTeachStep>("TimerStep", FinishWay.OnTimeDelay, load.gameObject, Vector3.zero);
        timer.delayTime = 4f;
        var demo = new GameObject("Demo");
        demo.SetActive(false);
        demo.transform.position = new Vector3(8, 0, 0);
        demo.AddComponent<MeshRenderer>();
        var auto = demo.AddComponent<AutoPlayTeach_FireTank>();
        auto.controlMode = AutoPlayTeach.ControlMode.showSwipeUpGesture;
        auto.nextTeach = timer.gameObject;
        demo.SetActive(true);
        tank.rigidBody.useGravity = false;                       // the ground holds it (no collisions here)
        Host.RunSeconds(2.4f);
        Assert.True(help.swipeUpPt.gameObject.activeSelf);      // the hint is shown
        Assert.InRange(tank.transform.position.x, -0.1f, 0.1f);
        tank.rigidBody.useGravity = true;
        Host.RunSeconds(0.3f);
        Assert.False(help.swipeUpPt.gameObject.activeSelf);
        Assert.True(demo == null);
        Assert.True(timer.gameObject.activeSelf);
        Host.RunSeconds(2.75f);                                 // it lands at the demo's spot
        Assert.InRange(tank.transform.position.x, 7.5f, 9f);
        Assert.InRange(tank.transform.position.y, -1f, 2f);
        Assert.True(timer.gameObject.activeSelf);
        Host.RunSeconds(1.1f);                                  // the timer step ends after its 4 s
        Assert.True(timer == null);
        Assert.True(load.gameObject.activeSelf);
        Host.Run(30);
        Assert.Equal("0_1", Application.loadedLevelName);

        // The mission (touch is on here; GameSceneController turns it off in teach levels): swipe up on
        // the first step, tap the second, and the third shows a message whose typewriter end calls it back.
        Scene();
        var done = new GameObject("Done");
        done.SetActive(false);
        var message = Step<AdvanceTeachStep>("MessageStep", FinishWay.OnCallBack, done, Vector3.zero);
        var tap = Step<AdvanceTeachStep>("TapStep", FinishWay.OnReceiveTap, message.gameObject, new Vector3(-8, 0.5f, 0));
        tap.gameObject.AddComponent<BoxCollider>().size = new Vector3(3, 1, 3);
        tap.gameObject.AddComponent<GestureReceiveObject>();
        var swipe = Step<AdvanceTeachStep>("SwipeStep", FinishWay.OnReceiveSwipeUp, tap.gameObject, new Vector3(0, 0, 8));
        swipe.gameObject.AddComponent<GestureReceiveObject>();

        var box = Place<MessageBoxController>("MessageBox");
        box.mbLabel = new GameObject("Label").AddComponent<UILabel>();
        box.mbLabel.text = "Swipe up to fly";
        box.mbLabel.transform.parent = box.transform;
        box.typewriterEffect = box.mbLabel.gameObject.AddComponent<TypewriterEffect>();
        box.typewriterEffect.onFinished.Add(new EventDelegate(box, "OnTypeWriteFinished"));
        box.callBack = message.gameObject;
        message.activeObjects = new[] { box.gameObject };

        swipe.gameObject.SetActive(true);
        Host.Run(2);
        Vector2 at = cam.WorldToScreenPoint(swipe.transform.position);
        Touch(at, at - new Vector2(0, 150));                     // a swipe down does not finish it
        Assert.True(swipe != null && swipe.gameObject.activeSelf);
        Assert.False(tap.gameObject.activeSelf);
        Touch(at, at + new Vector2(0, 150));
        Assert.True(swipe == null);
        Assert.True(tap.gameObject.activeSelf);

        at = cam.WorldToScreenPoint(tap.transform.position);
        Touch(at, at);
        Host.RunSeconds(0.6f);
        Assert.True(tap == null);
        Assert.True(message.gameObject.activeSelf);
        Assert.True(box.gameObject.activeSelf);
        Assert.False(done.activeSelf);                           // still typing

        Host.RunSeconds(1f);
        Assert.Equal("Swipe up to fly", box.mbLabel.text);
        Assert.True(message == null);
        Assert.Null(box.callBack);
        Assert.True(done.activeSelf);
    }

    // An enemy body at p (held in the air: the stand-in has no collisions).
    static BaseTankBody Enemy(Vector3 p, Transform parent)
    {
        var go = new GameObject("Enemy");
        go.SetActive(false);
        go.transform.parent = parent;
        go.transform.position = p;
        go.AddComponent<Rigidbody>().useGravity = false;
        go.AddComponent<BoxCollider>();
        var e = go.AddComponent<BaseTankBody>();
        e.campType = CampType.enermy;
        e.speed = new BuffProperty();
        go.SetActive(true);
        return e;
    }

    [Fact]
    public void Steps_finish_when_the_tank_drives_in_when_their_enemy_dies_and_when_no_enemy_is_left()
    {
        Application.LoadLevel("0_1");
        Host.Run(1);
        var tank = Scene();
        var done = new GameObject("Done");
        done.SetActive(false);
        var clear = Step<AdvanceTeachStep>("ClearStep", FinishWay.OnNoChildren, done, Vector3.zero);
        var kill = Step<AdvanceTeachStep>("KillStep", FinishWay.OnDeadFn, clear.gameObject, Vector3.zero);
        var area = Step<AdvanceTeachStep>("AreaStep", FinishWay.OnTriggerEnter, kill.gameObject, new Vector3(0, 0, 10));
        area.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        var target = Enemy(new Vector3(0, 0, 20), null);
        kill.transform.parent = target.transform;                  // the step rides on the enemy to destroy
        var left = Enemy(new Vector3(10, 0, 20), clear.transform);
        area.gameObject.SetActive(true);
        Host.Run(2);

        var body = tank.GetComponentsInChildren<Collider>().First(c => !c.isTrigger && c.gameObject.layer == LayerMask.NameToLayer("Tanks"));
        area.SendMessage("OnTriggerEnter", target.GetComponent<Collider>());   // not on the tanks' layer
        area.SendMessage("OnTriggerEnter", tank.GetComponentsInChildren<Collider>().First(c => c.isTrigger));   // its sensor
        Host.Run(1);
        Assert.False(kill.gameObject.activeInHierarchy);
        area.SendMessage("OnTriggerEnter", body);
        Host.Run(1);
        Assert.True(area == null);
        Assert.True(kill.gameObject.activeInHierarchy);

        target.Health = 0;
        Host.Run(2);
        Assert.True(kill == null);
        Assert.True(clear.gameObject.activeSelf);
        Assert.False(done.activeSelf);
        Object.Destroy(left.gameObject);
        Host.Run(2);
        Assert.True(clear == null);
        Assert.True(done.activeSelf);

        // A step kept after it finishes hands on once: what it showed, hidden again, stays hidden.
        var stay = Step<AdvanceTeachStep>("StayStep", FinishWay.OnNoChildren, done, Vector3.zero);
        stay.destroyAfterFinish = false;
        done.SetActive(false);
        stay.gameObject.SetActive(true);
        Host.Run(2);
        Assert.True(done.activeSelf);
        done.SetActive(false);
        Host.Run(2);
        Assert.False(done.activeSelf);
    }
}
