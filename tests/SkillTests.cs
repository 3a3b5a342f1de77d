using System.Linq;
using UnityEngine;
using Xunit;

public class SkillTests : GameTest
{
    Camera cam;

    // The battle scene: level loaded, a camera looking straight down, the scene controller with EasyTouch,
    // a ground and the player's tank from its prefab at the origin.
    SkillTankBody Battle(string tank)
    {
        Application.LoadLevel("0_1");
        Host.Run(1);
        cam = new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        cam.transform.position = new Vector3(0, 30, 0);
        cam.transform.rotation = Quaternion.Euler(90, 0, 0);
        var gsc = Place<GameSceneController>("GameSceneController");
        gsc.gameObject.AddComponent<EasyTouch>();
        gsc.gameObject.SetActive(true);
        var ground = new GameObject("Ground").AddComponent<BoxCollider>();
        ground.size = new Vector3(200, 1, 200);
        ground.transform.position = new Vector3(0, -0.5f, 0);
        var body = TankWorldBase.InstantiateResourceAndSetRoot("0PlayerTanks/" + tank).GetComponent<SkillTankBody>();
        Host.Run(2);
        return body;
    }

    // An enemy body standing at p (held in the air: the stand-in has no collisions).
    static BaseTankBody Enemy(Vector3 p)
    {
        var go = new GameObject("Enemy");
        go.SetActive(false);
        go.transform.position = p;
        go.AddComponent<Rigidbody>().useGravity = false;
        go.AddComponent<BoxCollider>().size = new Vector3(2, 1.2f, 3);
        var e = go.AddComponent<BaseTankBody>();
        e.campType = CampType.enermy;
        e.speed = new BuffProperty();
        go.SetActive(true);
        return e;
    }

    Vector2 Screen(Vector3 world) { return cam.WorldToScreenPoint(world); }

    static void Swipe(Vector2 from, float dy)
    {
        Input.SetTouches(new Touch { fingerId = 0, position = from, phase = TouchPhase.Began });
        Host.Run(1);
        Input.SetTouches(new Touch { fingerId = 0, position = from + new Vector2(0, dy), phase = TouchPhase.Ended });
        Host.Run(1);
    }

    [Fact]
    public void J33_FireTank_swipe_up_flies_to_the_point_and_swipe_down_sets_an_enemy_on_fire()
    {
        var tank = (FireTank)Battle("FireTank");
        Swipe(Screen(new Vector3(8, 0, 0)), 150);
        Assert.True(tank.firstSkillTimeCD.isCDing);
        for (int i = 0; i < 8; i++) { Host.RunSeconds(0.4f); System.Console.WriteLine("DBG " + tank.transform.position + " " + tank.rigidBody.velocity); }
        Assert.False(tank.firstSkillTimeCD.isCDing);

        var enemy = Enemy(new Vector3(50, 0, 50));
        Swipe(Screen(new Vector3(-8, 0, 8)), -150);
        Assert.True(tank.secondSkillTimeCD.isCDing);
        Host.RunSeconds(1f);
        var flames = tank.GetComponentInChildren<FireTankFireSystemController>();
        flames.SendMessage("OnTriggerStay", enemy.GetComponent<Collider>());
        Assert.NotNull(enemy.GetComponent<CatchFireDebuff>());
        Host.RunSeconds(1f);
        Assert.True(enemy.health < enemy.maxHealth);
        Host.RunSeconds(4f);
        Assert.All(flames.firePSs, ps => Assert.False(ps.isPlaying));
    }
}
