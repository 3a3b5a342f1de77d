// Battle, part one (J26–J32): driving, firing, damage and death, debuffs, water, enemy AI, upgrades.
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests : GameTest
{
    /// <summary>
    /// Main camera, placed by Battle 30 units above the origin looking straight down; Tap maps
    /// world points to screen points through it.
    /// </summary>
    Camera cam;
    /// <summary>
    /// The scene's "Ground" collider, which OnGround sends as the collision partner.
    /// </summary>
    Collider ground;
    /// <summary>
    /// Parent for every enemy made by Enemy; each Battle call makes a new one.
    /// </summary>
    Transform enemyRoot;

    // What a battle scene holds: main and UI cameras, the scene controller with EasyTouch, spawn roots,
    // ground, and the player tank from its prefab (resting on the ground) under the player root.
    FireTank Battle(string level = "1_3")
    {
        // A null level skips loading and builds the battle on the scene already loaded; otherwise
        // the named level is loaded and the host is stepped once before anything is looked up in
        // it.
        if (level != null) { Application.LoadLevel(level); Host.Run(1); }
        cam = MainCamera();
        cam.transform.position = new Vector3(0, 30, 0);
        // Euler(90, 0, 0) turns the camera's forward (0, 0, 1) into (0, -1, 0), so it looks down
        // on the XZ plane and screen x follows world x, which Tap relies on.
        cam.transform.rotation = Quaternion.Euler(90, 0, 0);
        var ui = new GameObject("UI Camera") { tag = "UICamera" }.AddComponent<Camera>();
        // The culling mask 1 << 5 keeps only layer 5, the layer J26 puts the joystick on; the
        // orthographic size makes the view 360 units from centre to top edge.
        ui.orthographic = true; ui.orthographicSize = 360; ui.cullingMask = 1 << 5;
        BattleScene().gameObject.SetActive(true);
        ground = GameObject.Find("Ground").GetComponent<Collider>();
        var playerRoot = new GameObject("PlayerRoot") { tag = "PlayerTankSpawnRoot" }.transform;
        enemyRoot = new GameObject("EnemyRoot") { tag = "EnemyTankSpawnRoot" }.transform;
        // The tank comes from its resource, instantiated under the root tagged for player tanks.
        var tank = TankWorldBase.InstantiateResourceAndSetRoot("0PlayerTanks/FireTank", playerRoot).GetComponent<FireTank>();
        OnGround(tank);
        // One more step after grounding, so the tank has had an update before the test uses it.
        Host.Run(1);
        return tank;
    }

    // An E1 enemy as a scene holds it under the enemy root: body, turret with view field, optional AI.
    AutoTankBody Enemy(Vector3 at, int armor = 0, bool ai = false)
    {
        // Built inactive and switched on at the end, so its components start with turret, camp,
        // health and speed already filled in; the turret shares layer 10.
        var go = new GameObject("E1") { layer = 10 };
        go.SetActive(false);
        go.transform.parent = enemyRoot;
        go.transform.position = at;
        go.AddComponent<Rigidbody>();
        var box = go.AddComponent<BoxCollider>();
        // A 2 × 1.2 × 3 box centred 0.6 up puts its bottom at the body's origin: 0.6 − 1.2 / 2 =
        // 0.
        box.size = new Vector3(2, 1.2f, 3); box.center = new Vector3(0, 0.6f, 0);
        new GameObject("Model").transform.parent = go.transform;
        // The model's MeshRenderer is what J28 reads through MeshRenders[0] to see a hit darken
        // the tank.
        go.transform.Find("Model").gameObject.AddComponent<MeshRenderer>();
        var turretGo = new GameObject("Turret") { layer = 10 };
        turretGo.transform.parent = go.transform;
        turretGo.AddComponent<BoxCollider>().size = new Vector3(1.2f, 0.5f, 1.6f);
        // The turret sits 1.2 up, on top of the body box.
        turretGo.transform.localPosition = new Vector3(0, 1.2f, 0);
        var turret = turretGo.AddComponent<ViewFieldTurret>();
        turret.gunRoot = new GameObject("GunRoot").transform;
        turret.gunRoot.parent = turretGo.transform;
        turret.gunRoot.localPosition = new Vector3(0, 0.2f, 0.4f);
        turret.tankShellOrigin = new GameObject("ShellOrigin").transform;
        turret.tankShellOrigin.parent = turret.gunRoot;
        // Shells start 1.5 ahead of the gun root.
        turret.tankShellOrigin.localPosition = new Vector3(0, 0, 1.5f);
        turret.tankShellPrefab = Resources.Load<BaseTankShell>("1ExplosionObject/1TankShells/StandardTankShell");
        turret.tankShellDamage = new Damage { campType = CampType.enermy };
        turret.tankShellTimeCD = new TimeCD();
        // Two seconds between enemy shots; J31 counts shells against this.
        turret.tankShellTimeCD.totalCDTime.originValue = 2;
        var body = go.AddComponent<AutoTankBody>();
        // Body and turret both take the enermy camp, and the turret's shells carry it too (set
        // just above).
        body.campType = turret.campType = CampType.enermy;
        // 500 is the base the tests subtract from, e.g. 500 − 50 = 450 in J28.
        body.maxHealth = body.health = 500;
        body.armor = armor;
        body.speed = new BuffProperty { originValue = 2 };
        body.baseTurret = turret;
        // The controller is added and linked only when ai is set; J28 checks that it is removed on
        // death and J31 uses it.
        if (ai)
        {
            var ctl = go.AddComponent<AutoTankController>();
            ctl.baseTankBody = body;
            ctl.viewFieldTurret = turret;
        }
        go.SetActive(true);
        OnGround(body);
        Host.Run(1);
        return body;
    }

    // A standalone enemy turret (PillBox, LaserBattery) under its root, facing the player at the origin.
    T Turret<T>(Transform root, Vector3 at, string shell) where T : BaseTurret
    {
        var go = new GameObject(typeof(T).Name);
        go.SetActive(false);
        go.transform.parent = root;
        go.transform.position = at;
        // LookRotation of the flattened vector to the origin: from (0, 0, 15) this looks along (0,
        // 0, −15), that is −z.
        go.transform.rotation = Quaternion.LookRotation(new Vector3(-at.x, 0, -at.z));
        go.AddComponent<BoxCollider>();
        var t = go.AddComponent<T>();
        t.campType = CampType.enermy;
        // Gun root and shell origin are one transform, 1.5 ahead of the turret, so shells leave
        // with the turret's own facing.
        t.gunRoot = t.tankShellOrigin = new GameObject("ShellOrigin").transform;
        t.gunRoot.parent = go.transform;
        t.gunRoot.localPosition = new Vector3(0, 0, 1.5f);
        t.gunRoot.localRotation = Quaternion.identity;
        t.tankShellPrefab = Resources.Load<BaseTankShell>(shell);
        t.tankShellDamage = new Damage { campType = CampType.enermy };
        t.tankShellTimeCD = new TimeCD();
        // The same two-second cooldown as Enemy; the PillBox test waits 2 s for a second shot.
        t.tankShellTimeCD.totalCDTime.originValue = 2;
        go.SetActive(true);
        return t;
    }

    static T Region<T>() where T : PlayerTankEnterDetector
    {
        var go = new GameObject(typeof(T).Name);
        go.SetActive(false);
        // A trigger box, so the player tank is reported through OnTriggerEnter, as the PillBox
        // test sends it.
        go.AddComponent<BoxCollider>().isTrigger = true;
        go.AddComponent<MeshRenderer>();
        var r = go.AddComponent<T>();
        go.SetActive(true);
        return r;
    }

    /// <summary>
    /// Every live BaseTankShell, laser shells included; tests count shells and pick them out of
    /// this.
    /// </summary>
    static BaseTankShell[] Shells() { return Object.FindObjectsOfType(typeof(BaseTankShell)).Cast<BaseTankShell>().ToArray(); }

    void OnGround(TankWorldLifeObject t)
    {
        // Gravity is switched off and a ground collision is sent by hand, so the tank counts as
        // resting on the ground without a physics fall.
        t.rigidBody.useGravity = false;
        t.SendMessage("OnCollisionEnter", new Collision(ground));
    }

    // A control box as a level holds it: trigger, model and its sound.
    static GameObject ControlBox<T>() where T : Component
    {
        var box = new GameObject(typeof(T).Name);
        box.AddComponent<BoxCollider>().isTrigger = true;
        box.AddComponent<MeshRenderer>();
        box.AddComponent<AudioSource>().clip = new AudioClip { length = 0.5f };
        box.AddComponent<T>();
        return box;
    }

    /// <summary>
    /// Sets one touch, finger 0, at a screen point and steps the host once, so each phase is seen
    /// for one update.
    /// </summary>
    static void Touch(TouchPhase phase, Vector2 at) { Input.SetTouches(new Touch { fingerId = 0, position = at, phase = phase }); Host.Run(1); }

    void Tap(Vector3 world)
    {
        // The implicit Vector3 to Vector2 conversion keeps screen x and y and drops the depth in
        // z.
        Vector2 p = cam.WorldToScreenPoint(world);
        Touch(TouchPhase.Began, p);
        Touch(TouchPhase.Ended, p);
        // Began then Ended at the same point; then half a second passes before the test goes on.
        Host.RunSeconds(0.5f);
    }

    [Fact]
    public void J26_Joystick_drag_right_drives_the_tank_right_and_a_mirror_box_reverses_it()
    {
        var tank = Battle();
        var stick = Place<BelrevioJoyStick>("JoyStick");
        // Layer 5 is the only layer the UI camera from Battle draws.
        stick.gameObject.layer = 5;
        stick.transform.position = new Vector3(-400, -200, 0);
        // A 300 × 300 2D collider gives the stick its touch area.
        stick.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(300, 300);
        stick.radiaJoyTouch = new GameObject("Knob").transform;
        stick.radiaJoyTouch.parent = stick.transform;
        // gotoPositin is filled in by name through Set, with the name as it stands.
        Set(stick, "gotoPositin", stick.gameObject.AddComponent<GoToPosition>());
        stick.gameObject.SetActive(true);

        // Press, then drag 100 px to the right, from x 240 to 340, and keep holding.
        Touch(TouchPhase.Began, new Vector2(240, 160));
        Touch(TouchPhase.Moved, new Vector2(340, 160));
        Host.Run(10);
        Assert.True(tank.transform.position.x > 0.5f);
        // A dot above 0.99 means the tank faces within about 8 degrees of +x, since acos 0.99 ≈
        // 8.1°.
        Assert.True(Vector3.Dot(tank.transform.forward, Vector3.right) > 0.99f);

        float x = tank.transform.position.x;
        var mirror = ControlBox<MirrorControlBox>();
        // The drag is still held, so after the mirror box is entered the same input must now drive
        // the tank toward −x.
        mirror.SendMessage("OnTriggerEnter", tank.colliderCpnt);
        Host.Run(10);
        Assert.True(tank.transform.position.x < x - 0.5f);
        Assert.True(Vector3.Dot(tank.transform.forward, -Vector3.right) > 0.99f);

        x = tank.transform.position.x;
        var normal = ControlBox<NormalControlBox>();
        // The normal box undoes the mirror: the same drag drives +x again.
        normal.SendMessage("OnTriggerEnter", tank.colliderCpnt);
        Host.Run(10);
        Assert.True(tank.transform.position.x > x + 0.5f);
        Touch(TouchPhase.Ended, new Vector2(340, 160));
        Host.Run(30);
        // After release and 30 steps the mirror box must be gone; this relies on a destroyed Unity
        // object testing false.
        Assert.False(mirror);
    }

    // An enemy placed and destroyed here, so that the test holds nothing of it: its turret's cooldown.
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    System.WeakReference DestroyedEnemysCooldown()
    {
        // This sits in its own non-inlined method so the enemy reference ends with this frame and
        // only the weak reference leaves it.
        var e = Enemy(new Vector3(-12, 0, 0));
        Object.Destroy(e.gameObject);
        return new System.WeakReference(e.baseTurret.tankShellTimeCD);
    }

    [Fact]
    public void J27_Tap_on_an_enemy_fires_the_current_shell_and_the_cooldown_blocks_a_second_shot()
    {
        var tank = Battle();
        var hud = Place<SkillUISetter>("SkillUI");
        hud.tankShell = new GameObject("CD").AddComponent<UISprite>();
        hud.tankShellAlert = new GameObject("Alert").AddComponent<UISprite>();
        // The alert starts hidden; it is expected to show only while the cooldown blocks a shot.
        hud.tankShellAlert.enabled = false;
        hud.gameObject.SetActive(true);
        var enemy = Enemy(new Vector3(12, 0, 0));

        // The first tap fires one plain BaseTankShell of 100 damage from the tank's camp, moving
        // within about 8° of the line to the enemy's centre.
        Tap(enemy.Center);
        var shell = Shells().Single();
        Assert.Equal(typeof(BaseTankShell), shell.GetType());
        Assert.Equal(100, shell.damage.damage);
        Assert.Equal(CampType.friendlyForce, shell.damage.campType);
        Assert.Same(tank.gameObject, shell.damage.damageSource);
        Assert.True(Vector3.Dot(shell.rigidBody.velocity.normalized, (enemy.Center - shell.transform.position).normalized) > 0.99f);

        // A second tap inside the cooldown fires nothing, shows the alert and leaves the cooldown
        // sprite less than full.
        Tap(enemy.Center);
        Assert.Single(Shells());
        Assert.True(hud.tankShellAlert.enabled);
        Assert.True(hud.tankShell.fillAmount < 1);

        // With the 0.5 s inside each Tap, this wait puts about 1.5 s after the first shot; by then
        // the alert is off and the next tap fires.
        Host.RunSeconds(0.5f);
        Assert.False(hud.tankShellAlert.enabled);
        Tap(enemy.Center);
        Assert.Equal(2, Shells().Length);

        // Once its enemy is gone, an enemy turret's cooldown is let go.
        var cooldown = DestroyedEnemysCooldown();
        // Two steps let the destroy take effect; two full collections around the finalizers then
        // leave the cooldown alive only if something still refers to it.
        Host.Run(2);
        System.GC.Collect();
        System.GC.WaitForPendingFinalizers();
        System.GC.Collect();
        Assert.False(cooldown.IsAlive);
    }

    [Fact]
    public void J28_Shell_hits_lower_health_by_armour_darken_the_tank_and_kill_it_at_zero()
    {
        var tank = Battle();
        // Armour 100 halves an unpierced hit; the AI is on so that its removal at death can be
        // checked.
        var enemy = Enemy(new Vector3(12, 0, 0), armor: 100, ai: true);
        var turret = tank.baseTurret;

        turret.FireAt(enemy.Center);
        var shell = Shells().Single();
        // The hit is sent by hand as a collision with a contact at the enemy's centre and a normal
        // along +x; the shell is not left to fly.
        shell.SendMessage("OnCollisionEnter", new Collision(enemy.colliderCpnt, new ContactPoint(enemy.Center, Vector3.right)));
        // 100 damage against armour 100 costs 50: 500 → 450.
        Assert.Equal(450, enemy.Health);
        Assert.True(enemy.MeshRenders[0].material.color.r < 1f);
        Host.RunSeconds(2f);
        // Two seconds after its hit the shell is gone.
        Assert.False(shell);

        // Pierce 100 cancels armour 100, so all 900 land on 450 health; health is expected to stop
        // at 0, the kill to be counted and the enemy list to drop it.
        enemy.ImplementDamage(new Damage { campType = CampType.friendlyForce, damage = 900, armorPierce = 100 });
        Assert.Equal(0, enemy.Health);
        Assert.Equal(1, GameSceneController.killCount);
        Assert.DoesNotContain(enemy, TankWorldLifeObject.enemysList);
        // One step later the controller and turret are stripped and a DeadFX child is attached.
        Host.Run(1);
        Assert.Null(enemy.GetComponent<AutoTankController>());
        Assert.Null(enemy.GetComponentInChildren<BaseTurret>());
        Assert.NotNull(enemy.transform.Find("DeadFX(Clone)"));
        // The wreck sinks: after 3.5 s it is more than 0.5 below the ground, and a second later
        // the object is destroyed.
        Host.RunSeconds(3.5f);
        float y = enemy.transform.position.y;
        Assert.True(y < -0.5f);
        Host.RunSeconds(1f);
        Assert.False(enemy.gameObject);
    }

    [Fact]
    public void J29_Debuffs_burn_slow_and_shield_for_their_time_then_undo_themselves()
    {
        var tank = Battle();
        var enemy = Enemy(new Vector3(12, 0, 0));
        Host.RunSeconds(1f);

        // A debuff from the enemy's own camp is not added to it.
        CatchFireDebuff.AddDebuffTo(enemy.colliderCpnt, CampType.enermy, new Damage { damage = 10 }, 2f);
        Assert.Null(enemy.GetComponent<CatchFireDebuff>());
        CatchFireDebuff.AddDebuffTo(enemy.colliderCpnt, CampType.friendlyForce, new Damage { damage = 10 }, 2f);
        Assert.NotNull(enemy.transform.Find("CatchFireFX(Clone)"));
        // The first burn of 10 lands within a step and the next by 0.54 s, so burns come about
        // half a second apart.
        Host.Run(1);
        Assert.Equal(490, enemy.Health);
        Host.RunSeconds(0.54f);
        Assert.Equal(480, enemy.Health);
        // Four burns fit in the 2 s (500 → 460); then the component and the fire effect are
        // removed and no more damage comes.
        Host.RunSeconds(2f);
        Assert.Equal(460, enemy.Health);
        Assert.Null(enemy.GetComponent<CatchFireDebuff>());
        Assert.Null(enemy.transform.Find("CatchFireFX(Clone)"));
        Host.RunSeconds(1f);
        Assert.Equal(460, enemy.Health);

        var slow = SpeedDebuff.AddDebuffTo(tank);
        // Speed 3.8 drops by 2 to 1.8 and returns once 1 s has passed, and the debuff removes
        // itself.
        slow.InitWithProperty(1f, -2f);
        Assert.Equal(1.8f, tank.speed.Value, 3);
        Host.RunSeconds(1.1f);
        Assert.Equal(3.8f, tank.speed.Value, 3);
        Assert.Null(tank.GetComponent<SpeedDebuff>());

        InvincibleDebuff.AddDebuffTo(tank, 3f);
        var hit = new Damage { campType = CampType.enermy, damage = 100 };
        // While invincible a hit does 0 damage; at 2.9 s health is still the untouched 225.
        Assert.Equal(0, tank.ImplementDamage(hit));
        Host.RunSeconds(2.9f);
        Assert.Equal(225, tank.Health);
        Host.RunSeconds(0.2f);
        // After 3.1 s the shield has expired and the same hit does its full 100.
        Assert.Equal(100, tank.ImplementDamage(hit));
        Assert.Null(tank.GetComponent<InvincibleDebuff>());
    }

    [Fact]
    public void J30_Water_floats_a_tank_with_splash_drowns_it_when_held_under_and_grows()
    {
        var tank = Battle();
        var store = Place<PrefabStore>("PrefabStore");
        store.prefabWaterSplash = Resources.Load<GameObject>("3WaterFX/WaterSplash");
        store.prefabWaterFoam = Resources.Load<GameObject>("3WaterFX/WaterFoam");
        store.prefabWaterBubble = Resources.Load<GameObject>("3WaterFX/WaterBubble");
        store.gameObject.SetActive(true);
        var water = new GameObject("Water") { layer = 4 };
        var box = water.AddComponent<BoxCollider>();
        // The trigger box is 6 tall and centred 3 down, so its top is at y = 0; the tank at −0.8
        // starts partly under.
        box.isTrigger = true; box.size = new Vector3(50, 6, 50); box.center = new Vector3(0, -3, 0);
        var surface = water.AddComponent<GrowingWaterSurface>();
        // updateWaterY is set by name through Set; the test later expects the float height to
        // follow the water's transform.
        Set(surface, "updateWaterY", true);
        tank.transform.position = new Vector3(0, -0.8f, 0);
        Host.RunSeconds(0.1f);

        // Entering the water adds a FloatObject, marks the tank as in water and attaches a splash.
        water.SendMessage("OnTriggerEnter", tank.colliderCpnt);
        var floating = tank.GetComponent<FloatObject>();
        Assert.NotNull(floating);
        Assert.True(tank.inWater);
        Assert.NotNull(tank.transform.Find("WaterSplash(Clone)"));
        Host.Run(2);
        // After two steps an upward constant force acts on the tank and its drag is 4.
        Assert.True(tank.GetComponent<ConstantForce>().force.y > 0);
        Assert.Equal(4f, tank.rigidBody.drag);

        tank.rigidBody.useGravity = true;          // left to itself it floats at rest, partly under water
        Host.RunSeconds(5f);
        // At rest it floats 50 to 90 percent under, moving slower than 0.05.
        Assert.InRange(floating.InWaterPercent, 0.5f, 0.9f);
        Assert.InRange(tank.rigidBody.velocity.magnitude, 0f, 0.05f);
        float y = tank.transform.position.y;
        // Raising the water by 1 must set the float height to 1 and lift the tank by 1 ± 0.05.
        water.transform.position = new Vector3(0, 1, 0);
        Host.RunSeconds(5f);
        Assert.Equal(1f, floating.waterY);
        Assert.InRange(tank.transform.position.y - y, 0.95f, 1.05f);

        // Held kinematic at −2 it is wholly under: bubbles appear, and drowning takes more than
        // 1.3 s but less than 1.6 s before DeadController is added and the player controller
        // removed.
        tank.rigidBody.isKinematic = true;
        tank.transform.position = new Vector3(0, -2, 0);
        Host.Run(2);
        Assert.True(tank.totallyInWater);
        Assert.NotNull(tank.transform.Find("WaterBubble(Clone)"));
        Host.RunSeconds(1.3f);
        Assert.Null(tank.GetComponent<DeadController>());
        Host.RunSeconds(0.3f);
        Assert.NotNull(tank.GetComponent<DeadController>());
        Assert.Null(tank.GetComponent<SkillTankController>());
    }

    [Fact]
    public void J31_Enemy_sees_the_player_locks_it_stops_and_fires_then_loses_it_out_of_view()
    {
        var tank = Battle();
        var enemy = Enemy(new Vector3(0, 0, 12), ai: true);
        // Turned 180° about y, so it faces −z, toward the tank 12 away at the origin.
        enemy.transform.rotation = Quaternion.Euler(0, 180, 0);
        var turret = (ViewFieldTurret)enemy.baseTurret;

        // Two steps are enough to lock the tank, but no shell is fired yet.
        Host.Run(2);
        Assert.Same(tank, turret.lockTarget);
        Assert.Equal(ViewFieldTurret.TurretState.LockTarget, turret.turretState);
        Assert.Empty(Shells());
        // After 1.7 s there is one shell from the enemy camp, with the turret aimed within about
        // 26° of the tank (acos 0.9 ≈ 25.8°).
        Host.RunSeconds(1.7f);
        var shell = Shells().Single();
        Assert.Equal(CampType.enermy, shell.damage.campType);
        Assert.True(Vector3.Dot(turret.transform.forward, (tank.Center - turret.transform.position).normalized) > 0.9f);

        // At z = 40, 28 from the enemy: in 3 s, more than the 2 s cooldown, no new shell comes and
        // the lock is dropped.
        tank.transform.position = new Vector3(0, 0, 40);
        Host.RunSeconds(3f);
        Assert.Single(Shells());
        Assert.NotEqual(ViewFieldTurret.TurretState.LockTarget, turret.turretState);

        // An E4 turret that dies while its laser shines takes the laser with it.
        var e4 = Turret<E4Turret>(new GameObject("E4").transform, new Vector3(0, 0.6f, -15), "1ExplosionObject/2Missile/LaserTankShell");
        Host.Run(1);
        // Fire reports true and the laser shell exists a step later; sending OnDead must destroy
        // it by the next step.
        Assert.True(e4.Fire());
        Host.Run(1);
        var laser = Shells().OfType<LaserTankShell>().Single();
        e4.SendMessage("OnDead");
        Host.Run(1);
        Assert.False(laser.gameObject);
    }

    [Fact]
    public void J32_Saved_upgrades_set_the_spawned_tank_and_Teach_scenes_use_level_0()
    {
        // Saved before Battle, so the spawned tank picks them up: health level 3, damage level 2,
        // vampire shell.
        DataBaseController.SetTankPropertyLevel(TankType.FireTank, TankProperty.Health, 3);
        DataBaseController.SetTankPropertyLevel(TankType.FireTank, TankProperty.Damage, 2);
        TankWorldBase.CurrentTankShell = TankShellType.VampireTankShell;
        var tank = Battle();
        // Health comes from ValueController for level 3 (1800 here) and damage is 400 at level 2;
        // the property table removes itself once applied.
        Assert.Equal(ValueController.GetPlayerTankHealth(TankType.FireTank, 3), tank.maxHealth);
        Assert.Equal(1800, tank.Health);
        Assert.Equal(400, tank.baseTurret.tankShellDamage.damage);
        Assert.IsType<VampireTankShell>(tank.baseTurret.tankShellPrefab);
        Assert.Null(tank.GetComponent<FireTankPropertyTable>());

        // A Teach level ignores the saved levels: level 0 values, 225 health and 100 damage.
        tank = Battle("Teach1");
        Assert.Equal(225, tank.Health);
        Assert.Equal(100, tank.baseTurret.tankShellDamage.damage);
    }

    [Fact]
    public void Shell_types_blast_pierce_and_vampire_change_what_a_hit_does()
    {
        var tank = Battle();
        var enemy = Enemy(new Vector3(12, 0, 0), armor: 100);
        // Lowered to 100 so that the vampire heal shows: 100 + 25 = 125.
        tank.Health = 100;
        foreach (var type in new[] { "StandardTankShell", "BlastTankShell", "ArmorPierceTankShell", "VampireTankShell" })
        {
            tank.baseTurret.tankShellPrefab = Resources.Load<BaseTankShell>("1ExplosionObject/1TankShells/" + type);
            Assert.True(tank.baseTurret.FireAt(enemy.Center));
            // The hit goes to the last shell found, with a contact at the enemy's centre.
            Shells().Last().SendMessage("OnCollisionEnter", new Collision(enemy.colliderCpnt, new ContactPoint(enemy.Center, Vector3.right)));
            // 1.1 s clears the turret's cooldown, as FireAt is asserted true on the next pass.
            Host.RunSeconds(1.1f);
        }
        // armour 100 halves 100 → 50; blast 150 → 75; pierce 50 leaves armour 50 → 66; vampire 50 heals 25
        Assert.Equal(500 - 50 - 75 - 66 - 50, enemy.Health);
        // The four hits on 500 sum to 241, leaving 259; only the vampire shell heals the tank.
        Assert.Equal(125, tank.Health);
    }

    [Fact]
    public void Explosion_ground_kills_any_tank_and_a_drop_rock_damages()
    {
        var tank = Battle();
        var enemy = Enemy(new Vector3(12, 0, 0), armor: 100);
        var rock = new GameObject("Rock").AddComponent<DropRock>();
        rock.damage = new Damage { damage = 60 };
        rock.SendMessage("OnCollisionEnter", new Collision(enemy.colliderCpnt));
        // 60 halved by armour 100: 500 − 30 = 470.
        Assert.Equal(470, enemy.Health);

        // A charge that goes off on touching an enemy blasts where it touched: 100 at 0.6 m, halved by armour.
        var charge = Place<ExplosionObject>("Charge");
        charge.transform.position = new Vector3(20, 0, 0);
        charge.explosionCondition = ExplosionObject.ExplosionCondition.HostileCollisionEnter;
        charge.campType = CampType.friendlyForce;
        charge.damage = new Damage { campType = CampType.friendlyForce, damageRadius = 3 };
        charge.gameObject.SetActive(true);
        charge.SendMessage("OnCollisionEnter", new Collision(enemy.colliderCpnt, new ContactPoint(enemy.Center, Vector3.right)));
        // The band 420 to 440 allows 30 to 50 more lost from 470.
        Assert.InRange(enemy.Health, 420, 440);

        // A direct hit (no blast radius) pushes the body it hits.
        new Damage { campType = CampType.friendlyForce, force = 5, forceMode = ForceMode.Impulse }.MakeDamageTo(enemy.colliderCpnt, enemy.Center);
        // An impulse of 5 leaves the body moving faster than 4.
        Assert.True(enemy.rigidBody.velocity.magnitude > 4);

        // A mine that touches a wall (no rigidbody) goes off and hurts the tank beside it.
        var mine = TankWorldBase.InstantiateResourceAndSetRoot("1ExplosionObject/3AntiTankMine/AntiTankMine");
        // Placed 1 to the tank's +x side, with a step so it is running before it is touched.
        mine.transform.position = tank.transform.position + new Vector3(1, 0, 0);
        Host.Run(1);
        mine.SendMessage("OnTriggerEnter", new GameObject("Wall").AddComponent<BoxCollider>());
        Assert.True(tank.Health < tank.maxHealth);

        var lava = Place<ExplosionGround>("Lava");
        // A Damage with no amount still takes both tanks to 0, the enemy with armour 100 and the
        // player tank alike.
        lava.damage = new Damage();
        lava.explosionCondition = ExplosionObject.ExplosionCondition.AnyCollisionEnter;
        lava.gameObject.SetActive(true);
        Host.Run(1);
        lava.SendMessage("OnCollisionEnter", new Collision(enemy.colliderCpnt, new ContactPoint(enemy.transform.position, Vector3.up)));
        lava.SendMessage("OnCollisionEnter", new Collision(tank.colliderCpnt, new ContactPoint(tank.transform.position, Vector3.up)));
        Assert.Equal(0, enemy.Health);
        Assert.Equal(0, tank.Health);
        Assert.NotNull(tank.GetComponent<DeadController>());
        // The count of 1 matches the single enemy kill, as in J28, so the player tank's death adds
        // nothing to it.
        Assert.Equal(1, GameSceneController.killCount);
    }

    [Fact]
    public void PillBox_and_LaserBattery_fire_on_their_cooldown_only_once_their_region_sees_the_player()
    {
        var tank = Battle();
        // 5000 health so the hits in this test cannot kill it.
        tank.maxHealth = tank.health = 5000;
        var root = new GameObject("PillBoxes").transform;
        var pill = Turret<PillBox>(root, new Vector3(0, 0, 15), "1ExplosionObject/1TankShells/StandardTankShell");
        var laserRoot = new GameObject("LaserBatteries").transform;
        var laser = Turret<LaserBattery>(laserRoot, new Vector3(0, 0.6f, -15), "1ExplosionObject/2Missile/LaserTankShell");
        var pillRegion = Region<PillBoxActiveRegion>();
        pillRegion.pillBoxRoot = root;
        var laserRegion = Region<LaserBatteryActiveRegion>();
        laserRegion.laserBatteryRoot = laserRoot;
        // For two seconds no region has been entered, and neither turret fires.
        Host.RunSeconds(2f);
        Assert.Empty(Shells());

        pillRegion.SendMessage("OnTriggerEnter", tank.colliderCpnt);
        laserRegion.SendMessage("OnTriggerEnter", tank.colliderCpnt);
        Host.Run(2);
        // Within two steps: one standard shell of 300 damage from the enemy camp, one laser shell,
        // and the tank down 500 to 4500.
        var shell = Shells().Single(s => !(s is LaserTankShell));
        Assert.Equal(300, shell.damage.damage);
        Assert.Equal(CampType.enermy, shell.damage.campType);
        Assert.Single(Shells().OfType<LaserTankShell>());
        Assert.Equal(4500, tank.Health);
        // One more 2 s cooldown gives a second standard shell.
        Host.RunSeconds(2f);
        Assert.Equal(2, Shells().Count(s => !(s is LaserTankShell)));
    }

    [Fact]
    public void EnemyTankPropertyTable_sets_mission_tiers_and_random_mode_scaling()
    {
        Battle("1_6");
        var enemy = Enemy(new Vector3(12, 0, 0));
        enemy.gameObject.AddComponent<EnemyTankPropertyTable>().enemyTankType = EnemyTankType.E2;
        // On level 1_6 the E2 table is applied within a step and then removed.
        Host.Run(1);
        // level 6: tier 2 health, armour from tier 2 (second level in tier), damage from tier 1
        Assert.Equal(new[] { 1120, 1120, 40, 200, 20 }, new[] { enemy.maxHealth, enemy.health, enemy.armor,
            enemy.baseTurret.tankShellDamage.damage, enemy.baseTurret.tankShellDamage.armorPierce });
        Assert.Null(enemy.GetComponent<EnemyTankPropertyTable>());

        DataBaseController.SetTankPropertyLevel(TankType.FireTank, TankProperty.Damage, 2);
        // Random mode level 1 and player damage level 2 are saved before R1_0 is loaded.
        EnemyTankPropertyTable.randomModeTankLevel = 1;
        Battle("R1_0");
        enemy = Enemy(new Vector3(12, 0, 0), armor: 50);
        enemy.gameObject.AddComponent<EnemyTankPropertyTable>().enemyTankType = EnemyTankType.E1;
        Host.Run(1);
        // The armour of 50 given to Enemy is overwritten with 0; health becomes 560, damage 400
        // and pierce 40.
        Assert.Equal(new[] { 560, 0, 400, 40 }, new[] { enemy.health, enemy.armor,
            enemy.baseTurret.tankShellDamage.damage, enemy.baseTurret.tankShellDamage.armorPierce });
    }
}
