/*
 * Plays each player tank's two skills in a loaded battle scene and checks their effects: a
 * 150-pixel swipe up fires the first skill and a swipe down the second, each started over the
 * world point the skill is aimed at. Battle sets a camera looking straight down so that Screen
 * maps world points to touch positions, and Enemy builds a minimal hostile tank body for skills to
 * act on. Physics contacts are sent as messages rather than simulated, and each effect is checked
 * after a fixed span of game time. The last test covers level props: doors and their switches,
 * regions that wake their children, and the cube bonus.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SkillTests : GameTest
{
    /// <summary>
    /// Set by Battle; Screen converts through it, so Screen works only after Battle.
    /// </summary>
    Camera cam;

    // The battle scene: level loaded, a camera looking straight down, the scene controller with EasyTouch,
    // a ground and the player's tank from its prefab at the origin.
    SkillTankBody Battle(string tank)
    {
        Application.LoadLevel("0_1");
        Host.Run(1);
        cam = MainCamera();
        // Straight down from 30 above the origin: screen up then matches world +z, and a swipe up
        // of 150 pixels moves the finger toward +z.
        cam.transform.position = new Vector3(0, 30, 0);
        cam.transform.rotation = Quaternion.Euler(90, 0, 0);
        BattleScene().gameObject.SetActive(true);
        // The tank comes from Resources under 0PlayerTanks by its prefab name; the two frames
        // after let it and the scene start.
        var body = TankWorldBase.InstantiateResourceAndSetRoot("0PlayerTanks/" + tank).GetComponent<SkillTankBody>();
        Host.Run(2);
        return body;
    }

    // An enemy body standing at p (held in the air: the stand-in has no collisions).
    static BaseTankBody Enemy(Vector3 p)
    {
        var go = new GameObject("Enemy");
        // Kept inactive while components and fields are filled in, so the body, turret and
        // controller wake with speed, damage and cooldown already set.
        go.SetActive(false);
        go.transform.position = p;
        go.AddComponent<Rigidbody>().useGravity = false;
        go.AddComponent<BoxCollider>().size = new Vector3(2, 1.2f, 3);
        var e = go.AddComponent<BaseTankBody>();
        // Hostile to the player's skills; the puppet test expects the enemy back in this camp once
        // the puppet ends.
        e.campType = CampType.enermy;
        e.speed = new BuffProperty();
        var turret = new GameObject("Turret").AddComponent<BaseTurret>();
        turret.transform.parent = go.transform;
        turret.transform.localPosition = new Vector3(0, 1.2f, 0);
        turret.tankShellDamage = new Damage();
        turret.tankShellTimeCD = new TimeCD();
        e.baseTurret = turret;
        go.AddComponent<JoystickTankController>();   // the enemy's driver, standing in for its AI
        go.SetActive(true);
        return e;
    }

    /// <summary>
    /// The Vector2 conversion drops the depth component of the screen point.
    /// </summary>
    Vector2 Screen(Vector3 world) { return cam.WorldToScreenPoint(world); }

    /// <summary>
    /// One finger touches at from and lifts dy pixels higher a frame later; positive dy swipes up,
    /// negative down, and each phase gets its own frame.
    /// </summary>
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
        Host.RunSeconds(3f);
        // After 3 s the tank has flown to near x 8 and is close to the ground; the cooldown is
        // over by 3.3 s.
        Assert.InRange(tank.transform.position.x, 7.5f, 9f);
        Assert.InRange(tank.transform.position.y, -1f, 2f);
        Host.RunSeconds(0.3f);
        Assert.False(tank.firstSkillTimeCD.isCDing);

        // Placed far from the swipe point, so the flames reach it only through the OnTriggerStay
        // message below.
        var enemy = Enemy(new Vector3(50, 0, 50));
        Swipe(Screen(new Vector3(-8, 0, 8)), -150);
        Assert.True(tank.secondSkillTimeCD.isCDing);
        Host.RunSeconds(1f);
        var flames = tank.GetComponentInChildren<FireTankFireSystemController>();
        // One delivered stay attaches a CatchFireDebuff; its damage shows a second later.
        flames.SendMessage("OnTriggerStay", enemy.GetComponent<Collider>());
        Assert.NotNull(enemy.GetComponent<CatchFireDebuff>());
        Host.RunSeconds(1f);
        Assert.True(enemy.health < enemy.maxHealth);
        Host.RunSeconds(4f);
        // Six seconds after the swipe in all (1 + 1 + 4), every flame particle system has stopped.
        Assert.All(flames.firePSs, ps => Assert.False(ps.isPlaying));
    }

    [Fact]
    public void J34_PuppetTank_swipe_up_puppets_an_enemy_for_its_time_and_swipe_down_launches_two_missiles()
    {
        var tank = (PuppetTank)Battle("PuppetTank");
        var enemy = Enemy(new Vector3(8, 0, 0));
        var ground = GameObject.Find("Ground").GetComponent<Collider>();
        tank.SendMessage("OnCollisionEnter", new Collision(ground));
        enemy.SendMessage("OnCollisionEnter", new Collision(ground));
        Swipe(Screen(enemy.transform.position), 150);
        Assert.True(tank.firstSkillTimeCD.isCDing);
        Host.RunSeconds(1.1f);
        Assert.NotNull(enemy.GetComponent<PuppetTargetDebuff>());
        // While puppeted the enemy takes the player tank's base speed and shell cooldown, loses
        // its own controller and joins the independent camp.
        Assert.Equal(tank.speed.originValue, enemy.speed.Value);
        Assert.Equal(tank.baseTurret.tankShellTimeCD.totalCDTime.Value, enemy.baseTurret.tankShellTimeCD.totalCDTime.Value);
        Assert.False(enemy.GetComponent<BaseTankController>().enabled);
        Assert.Equal(CampType.independent, enemy.ObjectCampType);
        var z = enemy.transform.position.z;
        tank.SendMessage("OnJoystickMove", new Vector2(0, 1));   // the player's joystick
        // Joystick input to the player tank now moves the enemy: (0, 1) adds 3.8 times the frame
        // time to its z, checked to three decimals.
        Assert.Equal(z + 3.8f * Time.deltaTime, enemy.transform.position.z, 3);

        Host.RunSeconds(2.2f);
        // At 3.3 s after the swipe (1.1 + 2.2) the debuff is gone and the enemy has speed 5, its
        // controller and its camp back.
        Assert.Null(enemy.GetComponent<PuppetTargetDebuff>());
        Assert.Equal(5f, enemy.speed.Value);
        Assert.True(enemy.GetComponent<BaseTankController>().enabled);
        Assert.Equal(CampType.enermy, enemy.ObjectCampType);

        Swipe(Screen(new Vector3(0, 0, 10)), -150);
        Assert.True(tank.secondSkillTimeCD.isCDing);
        Host.RunSeconds(0.6f);
        // 0.6 s after the swipe down, two PuppetMissile objects exist.
        Assert.Equal(2, Object.FindObjectsOfType(typeof(PuppetMissile)).Length);

        // An enemy already under another control: the puppet comes straight back and the skill is soon ready.
        var held = Enemy(new Vector3(-8, 0, 0));
        // This debuff marks the enemy as already under another control.
        held.gameObject.AddComponent<PuppetTargetDebuff>();
        // Waits out the first skill's cooldown so the retry below can fire.
        Host.RunSeconds(2f);
        Assert.False(tank.firstSkillTimeCD.isCDing);
        var puppet = tank.GetComponentInChildren<PuppetTankPuppetController>();
        Swipe(Screen(held.transform.position), 150);
        // onTurret is false once the puppet leaves and true again 2.2 s later, with at most 1 left
        // on the cooldown.
        Assert.False(puppet.onTurret);
        Host.RunSeconds(2.2f);   // out and back, its animation (1 s) each way
        Assert.True(puppet.onTurret);
        Assert.True(tank.firstSkillTimeCD.CDTime <= 1);
    }

    static int Count<T>(string name) where T : Component
    {
        // Component.name is the GameObject's name, so instantiated rounds match with the "(Clone)"
        // suffix Unity appends.
        return Object.FindObjectsOfType(typeof(T)).Count(o => ((Component)o).name == name);
    }

    [Fact]
    public void J35_AegisTank_shield_turns_a_hostile_shell_away_and_mortar_fires_six_shells_then_closes()
    {
        var tank = (AegisTank)Battle("AegisTank");
        tank.rigidBody.useGravity = false;   // the ground holds it (the stand-in has no collisions)
        // Swipe up toward (0, 0, 10), straight ahead: within 0.6 s the shield collider is on and
        // faces +z.
        Swipe(Screen(new Vector3(0, 0, 10)), 150);
        Assert.True(tank.firstSkillTimeCD.isCDing);
        Host.RunSeconds(0.6f);
        var shield = tank.aegisShieldController.shieldCollider;
        Assert.True(shield.boxCollider.enabled);
        Assert.True(shield.transform.forward.z > 0.9f);

        var shell = TankWorldBase.InstantiateResourceAndSetRoot("1ExplosionObject/1TankShells/StandardTankShell").GetComponent<BaseTankShell>();
        // A standard shell 4 ahead of the tank, pointed back at it in -z and owned by the enemy
        // camp.
        shell.transform.position = new Vector3(0.3f, 0.6f, 4);
        shell.transform.rotation = Quaternion.LookRotation(new Vector3(0, 0, -1));
        shell.InitTankShellProperty(new Damage(), CampType.enermy);
        // The shield's trigger turns the shell independent and sends it away in +z.
        shield.SendMessage("OnTriggerEnter", shell.GetComponent<Collider>());
        Assert.Equal(CampType.independent, shell.ObjectCampType);
        Assert.True(shell.rigidBody.velocity.z > 0);
        Host.RunSeconds(3.5f);
        // About 4.1 s after the swipe (0.6 + 3.5) the shield collider is off again.
        Assert.False(shield.boxCollider.enabled);

        var turret = (AegisTurret)tank.baseTurret;
        // During the mortar the turret can't fire; six rounds exist after 3.15 s, none are added
        // in the next 1.1 s, and normal firing is then back.
        Swipe(Screen(new Vector3(10, 0, 10)), -150);
        Assert.True(tank.secondSkillTimeCD.isCDing);
        Assert.False(turret.canFire);
        Host.RunSeconds(3.15f);
        Assert.Equal(6, Count<BaseTankShell>("AegisMortarRound(Clone)"));
        Host.RunSeconds(1.1f);
        Assert.Equal(6, Count<BaseTankShell>("AegisMortarRound(Clone)"));
        Assert.True(turret.canFire);
    }

    [Fact]
    public void J36_SpaceTank_swaps_places_with_an_enemy_and_its_bomb_explodes_after_its_time()
    {
        var tank = (SpaceTank)Battle("SpaceTank");
        tank.rigidBody.useGravity = false;
        var enemy = Enemy(new Vector3(10, 0.6f, 0));
        Swipe(Screen(enemy.transform.position), 150);
        Assert.True(tank.firstSkillTimeCD.isCDing);
        // The swap happens during the swipe: tank at x 10 and enemy at x 0, within 0.1, with two
        // WormHoleFX objects.
        Assert.Equal(10, tank.transform.position.x, 1);
        Assert.Equal(0, enemy.transform.position.x, 1);
        Assert.Equal(2, Object.FindObjectsOfType(typeof(WormHoleFX)).Length);

        var near = Enemy(tank.transform.position + new Vector3(2, 0, 0));
        Swipe(Screen(new Vector3(10, 0, 10)), -150);
        Assert.True(tank.secondSkillTimeCD.isCDing);
        var bomb = (SpaceBomb)Object.FindObjectsOfType(typeof(SpaceBomb)).Single();
        // Unharmed at 4.5 s and damaged by 5.5 s, so the bomb goes off between the two; its model
        // is hidden afterwards.
        Host.RunSeconds(4.5f);
        Assert.Equal(near.maxHealth, near.health);
        Host.RunSeconds(1f);
        Assert.False(bomb.model.GetComponent<Renderer>().enabled);
        Assert.True(near.health < near.maxHealth);
        Assert.True(near.GetComponent<Rigidbody>().velocity.magnitude > 2);   // the bomb's impulse throws it
        // The swapped enemy at x 0, 12 from the near one, takes no damage.
        Assert.Equal(enemy.maxHealth, enemy.health);
    }

    static Door NewDoor()
    {
        var door = Place<Door>("Door");
        door.openTrans = new GameObject("Open").transform;
        // The closed transform stays at the origin, so an opened door has y 5 and a closed one y
        // 0.
        door.openTrans.position = new Vector3(0, 5, 0);
        door.closeTrans = new GameObject("Closed").transform;
        door.gameObject.SetActive(true);
        return door;
    }

    /// <summary>
    /// Places the switch with a trigger collider and a mesh; a null door gives an empty door list.
    /// Callers set further fields and activate it themselves.
    /// </summary>
    static T Switch<T>(Door door) where T : BaseSwitch
    {
        var sw = Place<T>(typeof(T).Name);
        sw.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        sw.mesh = new GameObject("Mesh").transform;
        sw.doors = door == null ? new Door[0] : new[] { door };
        return sw;
    }

    /// <summary>
    /// Sends the enter or exit trigger for collider c, then runs 1.1 s so a door can finish moving.
    /// </summary>
    static void Press(Component sw, Collider c, bool on)
    {
        sw.SendMessage(on ? "OnTriggerEnter" : "OnTriggerExit", c);
        Host.RunSeconds(1.1f);
    }

    [Fact]
    public void J37_Level_props_switches_open_doors_regions_wake_and_the_cube_is_picked_up()
    {
        var tank = Battle("FireTank");
        tank.rigidBody.useGravity = false;
        cam.gameObject.AddComponent<CameraController>();
        var body = tank.GetComponent<Collider>();

        var door = NewDoor();
        var hold = Switch<HoldSwitch>(door);
        hold.gameObject.SetActive(true);
        // A hold switch keeps its door open only while pressed: y reaches 5 on entry and the door
        // closes after the tank leaves.
        Press(hold, body, true);
        Assert.Equal(Door.State.opened, door.doorState);
        Assert.Equal(5, door.transform.position.y, 2);
        Press(hold, body, false);
        Assert.Equal(Door.State.closed, door.doorState);

        var orderDoor = NewDoor();
        var receiver = Place<OrderDoorOnWrongOrderReceiver>("Receiver");
        var template = new GameObject("EnemyTank");
        template.SetActive(false);
        receiver.tankPrefab = template;
        receiver.enemyTankRoot = new GameObject("EnemyTankSpawnRoot").transform;
        receiver.tankRoots = new[] { new GameObject("R0").transform, new GameObject("R1").transform };
        receiver.gameObject.SetActive(true);
        var first = Switch<OrderSwitch>(null);
        var last = Switch<OrderSwitch>(orderDoor);
        last.previousSwitch = first;
        last.isLastOne = true;
        first.wrongOrderReceiver = receiver.gameObject;
        first.gameObject.SetActive(true);
        last.gameObject.SetActive(true);
        // Pressing the last switch before its previous one is the wrong order: the receiver spawns
        // two tanks under the spawn root, one per tank root, and the door stays shut.
        Press(last, body, true);
        Assert.Equal(2, receiver.enemyTankRoot.childCount);
        Assert.Equal(Door.State.closed, orderDoor.doorState);
        Press(last, body, false);
        // First then last is the right order, and the door opens.
        Press(first, body, true);
        Press(last, body, true);
        Assert.Equal(Door.State.opened, orderDoor.doorState);

        var guardDoor = NewDoor();
        var guards = new GameObject("Guards").transform;
        var guard = new GameObject("Guard").transform;
        guard.parent = guards;
        var noChildren = Place<NoChildrenSwitch>("NoChildrenSwitch");
        noChildren.gos = new System.Collections.Generic.List<Transform> { guard };
        noChildren.door = guardDoor;
        noChildren.gameObject.SetActive(true);
        // The door stays closed while any listed transform exists and opens within 1.1 s after the
        // guard is destroyed.
        Host.Run(2);
        Assert.Equal(Door.State.closed, guardDoor.doorState);
        Object.Destroy(guard.gameObject);
        Host.RunSeconds(1.1f);
        Assert.Equal(Door.State.opened, guardDoor.doorState);

        var region = Place<ActiveRegion>("ActiveRegion");
        var grouper = Place<TankGrouper>("TankGrouper");
        foreach (TankWorldBase r in new TankWorldBase[] { region, grouper })
        {
            // Both props get the same 10-unit trigger box at (30, 0, 0), set into their
            // boxCollider field, and one child to put to sleep.
            r.transform.position = new Vector3(30, 0, 0);
            var box = r.gameObject.AddComponent<BoxCollider>();
            box.size = new Vector3(10, 10, 10);
            box.isTrigger = true;
            Set(r, "boxCollider", box);
            new GameObject("Sleeper").transform.parent = r.transform;
            r.gameObject.SetActive(true);
        }
        Host.Run(2);
        // Their children are inactive after start and woken once the tank moves into the box.
        Assert.False(region.transform.GetChild(0).gameObject.activeSelf);
        Assert.False(grouper.transform.GetChild(0).gameObject.activeSelf);
        tank.transform.position = new Vector3(30, 0, 0);
        Host.Run(1);
        Assert.True(region.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(grouper.transform.GetChild(0).gameObject.activeSelf);

        var cube = Place<CubeBonus>("CubeBonus");
        cube.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        // Borrows the fire sound's clip so the cube has an audio clip to play on pickup.
        cube.gameObject.AddComponent<AudioSource>().clip = Resources.Load<GameObject>("2FX/1FireFX/FireSoundSource").GetComponent<AudioSource>().clip;
        new GameObject("Model").AddComponent<MeshRenderer>().transform.parent = cube.transform;
        cube.gameObject.SetActive(true);
        Host.Run(1);
        cube.SendMessage("OnTriggerEnter", body);
        // Pickup sets the static getCube flag, and within 2 s the cube is destroyed, which makes
        // the Unity object compare false.
        Assert.True(GameSceneController.getCube);
        Host.RunSeconds(2f);
        Assert.False(cube);
    }
}
