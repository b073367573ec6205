// Stages 7 to 10 (EnemyFactoryStage7/8/9 with their enemies and bosses, PoolObjects,
// CheckBossS9, the final boss's three phases).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class Stage7to10Tests
{
    GameObject player;

    /// <summary>
    /// xUnit creates a new instance for every test, so World.Reset runs before each one and no
    /// registration or scene object carries over between tests.
    /// </summary>
    public Stage7to10Tests() { World.Reset(); }

    // ------------------------------------------------------------ host setup helpers

    /// <summary>A scene object (or, before Asset, a prefab part) with scripts, under a parent.</summary>
    static GameObject Obj(string name, GameObject parent, params Type[] scripts)
    {
        var go = new GameObject(name);
        // Scripts are added in the order given, and the mine setup below depends on that order.
        foreach (Type t in scripts) go.AddComponent(t);
        // With a null parent the object stays at the root, which is how prefabs and the stage
        // objects are built.
        if (parent != null) go.transform.parent = parent.transform;
        return go;
    }

    /// <summary>An enemy prefab built in place: EnemyData with hit points, then the scripts.</summary>
    static GameObject Enemy(string name, int hp, params Type[] scripts)
    {
        // EnemyData always goes first, ahead of the requested scripts, so every enemy built here
        // has hit points to set and can be killed with Kill.
        GameObject go = Obj(name, null, new[] { typeof(EnemyData) }.Concat(scripts).ToArray());
        // Both fields get the same value; Enemy("Ramp", 10) gives hitPoints 10 and resetHitPoints
        // 10.
        go.GetComponent<EnemyData>().resetHitPoints = go.GetComponent<EnemyData>().hitPoints = hp;
        // checkArea is cleared only on enemies built with EnemyMove, such as the mines, the boxes
        // and the mine launcher.
        if (go.GetComponent<EnemyMove>()) go.GetComponent<EnemyMove>().checkArea = false;
        return go;
    }

    /// <summary>A stage: Sistema, FaseDados with the health bar, QuestCounter, _Pool, the ship.</summary>
    GameObject Stage(string level)
    {
        World.Sistema();
        // The stage data object carries the health bar, energy charge and ship sound scripts and
        // is returned to the caller, though the tests here ignore it.
        GameObject faseDados = World.FaseDados(level, typeof(GUIenemyHealth), typeof(ChargeEnergy), typeof(ShipSounds));
        // The stage 7 and 8 tests later assert that no QuestCounter remains once their boss has
        // arrived.
        Obj("QuestCounter", null, typeof(QuestCounter)).GetComponent<QuestCounter>().questObjective = 50;
        Obj("_Pool", null);
        // The player field is filled here, so any test that moves or messages the ship must call
        // Stage first.
        player = Obj("Player", null, typeof(MoveShip), typeof(RotateShip), typeof(PlayerCollisions), typeof(Collider));
        // The Player tag is set after the scripts are added, and the ship starts at (25, 5, 10).
        player.tag = "Player";
        player.transform.position = new Vector3(25, 5, 10);
        World.Prefab("_Enemies/PoolEnemies", typeof(PoolEnemies));
        World.Prefab("_Projectiles/Shot");
        // The powerRing explosion needs a child named Modelo, and it is registered under the same
        // path it is loaded by.
        GameObject ring = Obj("powerRing", null);
        Obj("Modelo", ring);
        Hangar.Reg("_Explosions/powerRing", ring);
        return faseDados;
    }

    /// <summary>
    /// Cast converts each pool entry to GameObject so the tests can filter on active; an entry of
    /// another type would throw InvalidCastException.
    /// </summary>
    static List<GameObject> Members(string pool) { return Hangar.Get<PoolEnemies>(pool).enemies.Cast<GameObject>().ToList(); }

    /// <summary>
    /// A hit of 100000 is far above any hit points set in these tests, where 300 is the most, so
    /// one call empties the enemy.
    /// </summary>
    static void Kill(GameObject enemy) { enemy.GetComponent<EnemyData>().GotHit(100000); }

    /// <summary>The stage 7 falling laser: emitters, a beam, and AIStage7Laser on the root.</summary>
    static void Stage7LaserPool(int size)
    {
        GameObject laser = Obj("Stage7Laser", null, typeof(AIStage7Laser));
        var ai = laser.GetComponent<AIStage7Laser>();
        // The two emitter transforms and the beam are children of the laser root, so they move
        // with it.
        ai.laserT1 = Obj("LaserT1", laser).transform;
        ai.laserT2 = Obj("LaserT2", laser).transform;
        ai.laser = Obj("Beam", laser, typeof(LineRenderer), typeof(PlayerWeaponLaser)).GetComponent<PlayerWeaponLaser>();
        // The beam is given a range of 40 and a radius of 4, and the AI an attack delay of 1 and
        // an x speed of 2.
        ai.laser.range = 40;
        ai.laser.radius = 4;
        ai.attackDelay = 1;
        ai.xSpeed = 2;
        Hangar.Reg("_Enemies/Stage7Laser", laser);
        // The pool holds only a prefab name and a starting size; the pool test below shows it
        // makes more members when all of them are busy.
        var pool = Obj("_PoolStage7Laser", null, typeof(PoolObjects)).GetComponent<PoolObjects>();
        pool.objectPrefabName = "Stage7Laser";
        pool.poolSize = size;
    }

    static void Mines()
    {
        // One mine prefab is built per colour, each with 10 hit points, a z speed of -5 and a
        // range of 30.
        foreach (string c in new[] { "R", "G", "B" })
        {
            // AIMagneticMine's Update before EnemyMove's: a mine switched on at the park point (z 0) is
            // placed by TurnOn a frame later, and would otherwise turn itself off below z 0 first.
            GameObject mine = Enemy("StarMine" + c, 10, typeof(AIMagneticMine), typeof(EnemyMove));
            // The negative z speed moves the mine toward lower z, the same direction as the park
            // point.
            mine.GetComponent<EnemyMove>().zspeed = -5;
            mine.GetComponent<AIMagneticMine>().range = 30;
            Hangar.Reg("_Enemies/StarMine" + c, mine);
        }
    }

    static GameObject MineLauncher()
    {
        // The mine launcher has 300 hit points, two shot points, four mine launchers and one laser
        // launcher.
        GameObject boss = Enemy("Boss7MineLauncher", 300, typeof(EnemyMove), typeof(AIBossMineLauncher));
        var ai = boss.GetComponent<AIBossMineLauncher>();
        ai.shotPoints = new[] { Obj("Shot0", boss).transform, Obj("Shot1", boss).transform };
        ai.mineLaunchers = Enumerable.Range(0, 4).Select(n => Obj("Launcher" + n, boss).transform).ToArray();
        ai.laserLauncher = Obj("LaserLauncher", boss).transform;
        // The blue multi shot prefab is registered here because the stage 7 test counts its clones
        // as proof that the boss fires.
        World.Prefab("_Projectiles/EnemyMultiShotBlue");
        return boss;
    }

    static GameObject TriStar()
    {
        GameObject boss = Enemy("Boss8TriStar", 300, typeof(AIBossTriStar), typeof(PulsePosition));
        // PulsePosition starts disabled; the stage 8 test expects it to be enabled once the boss
        // has arrived.
        boss.GetComponent<PulsePosition>().enabled = false;
        return boss;
    }

    static GameObject MetalClaw()
    {
        GameObject boss = Enemy("Boss9MetalClaw", 300, typeof(AIBossMetalClaw), typeof(PulsePosition));
        boss.GetComponent<PulsePosition>().enabled = false;
        var ai = boss.GetComponent<AIBossMetalClaw>();
        // Three guns, two rocket launchers and one laser are children of the claw, and each has
        // its own EnemyShoot or PlayerWeaponLaser.
        ai.guns = Enumerable.Range(0, 3).Select(n => Obj("Gun" + n, boss, typeof(EnemyShoot)).GetComponent<EnemyShoot>()).ToArray();
        ai.launchers = Enumerable.Range(0, 2).Select(n => Obj("Rockets" + n, boss, typeof(EnemyShoot)).GetComponent<EnemyShoot>()).ToArray();
        ai.lasers = new[] { Obj("Laser", boss, typeof(LineRenderer), typeof(PlayerWeaponLaser)).GetComponent<PlayerWeaponLaser>() };
        // All three ammo fields share one ClawShot prefab.
        ai.launcherAmmo = ai.gunAmmo1 = ai.gunAmmo2 = World.Prefab("_Projectiles/ClawShot");
        return boss;
    }

    /// <summary>
    /// When coord is left out it is the zero vector.
    /// </summary>
    static EnemySpawn7 S7(MyEnemies7 e, float interval, Vector3 coord = default(Vector3))
    {
        return new EnemySpawn7 { enemy = e, interval = interval, coord = coord };
    }

    // ------------------------------------------------------------ stage 7

    [Fact]
    public void Stage7SendsRampsMinesCannonsTransportsTheSwitchBarrierAndTheMineLauncher()
    {
        Stage("Stage7");
        Stage7LaserPool(2);
        Mines();
        GameObject ramp = Enemy("Ramp", 10, typeof(AIRamp));
        Obj("Floor", ramp, typeof(MeshRenderer), typeof(StarfieldTextureOffset));
        Hangar.Reg("_Enemies/Ramp", ramp);
        // Three coloured boxes, each with EnemyMove, are registered as separate prefabs; the test
        // later checks the x speed of the red and blue ones.
        foreach (string box in new[] { "BoxRed", "BoxBlue", "BoxGreen" }) Hangar.Reg("_Enemies/" + box, Enemy(box, 10, typeof(EnemyMove)));
        Hangar.Reg("_Enemies/DualCannon7", Enemy("DualCannon7", 10));
        foreach (string c in new[] { "Green", "Red", "Blue" })
        {
            // A transport is a bare root whose Carrier child holds the EnemyData, so the quest
            // counter link is checked on that child.
            GameObject t = Obj("Transport" + c, null);
            Obj("Carrier", t, typeof(EnemyData));
            Hangar.Reg("_Enemies/Transport" + c, t);
        }
        GameObject barrier = Obj("BarrierH1", null);
        Obj("Helice1", barrier, typeof(RotateInTime));
        // The two switch buttons need a Collider, because the ship triggers them through
        // OnTriggerEnter.
        Obj("ButtonClockWise", barrier, typeof(StageSwitch), typeof(MeshRenderer), typeof(Collider));
        Obj("ButtonCounterClockWise", barrier, typeof(StageSwitch), typeof(MeshRenderer), typeof(Collider));
        Hangar.Reg("BarrierH1", barrier);

        var factory = Obj("EnemyFactory7", null, typeof(EnemyFactoryStage7)).GetComponent<EnemyFactoryStage7>();
        factory.boss7MineLauncher = Hangar.Reg("Boss7MineLauncher", MineLauncher());
        factory.barriers = new[] { barrier };
        // The list holds six spawns in order; only the Ramp (1) and the mine launcher (12) have a
        // nonzero interval, and coord is left at zero for the transport and barrier entries.
        factory.enemyList = new[] {
            S7(MyEnemies7.Ramp, 1, new Vector3(0, 0, 0)), S7(MyEnemies7.Mine, 0, new Vector3(5, 5, 90)),
            S7(MyEnemies7.DualCannon7, 0, new Vector3(0, 5, 80)), S7(MyEnemies7.Transport, 0),
            S7(MyEnemies7.Barrier, 0), S7(MyEnemies7.Boss7MineLauncher, 12) };
        // After 9.5 seconds every entry before the boss is expected to have spawned.
        Host.Run(9.5f);

        // The single Ramp entry is expected to leave three ramps active at once.
        Assert.Equal(3, Members("PoolRamp").Count(m => m.active));
        // The red box moves at x speed -7 and the blue box at +7.
        Assert.Equal(-7, GameObject.Find("BoxRed").GetComponent<EnemyMove>().xspeed);
        Assert.Equal(7, GameObject.Find("BoxBlue").GetComponent<EnemyMove>().xspeed);
        // Exactly one green mine is active at this point; the later mine check relies on that
        // count.
        Assert.Single(Members("PoolStarMineG"), m => m.active);
        List<GameObject> cannons = Members("PoolDualCannon7").Where(m => m.active).ToList();
        // The cannon entry's coord has x 0, yet two cannons are expected at x -15 and +15.
        Assert.Equal(new[] { -15f, 15f }, cannons.Select(c => c.transform.position.x));
        Assert.All(cannons, c => Assert.Equal("ChargeCrystal3", c.GetComponent<EnemyData>().drop));
        // Three transports in total are expected across the three colours.
        Assert.Equal(3, Hangar.Count("TransportGreen(Clone)") + Hangar.Count("TransportRed(Clone)") + Hangar.Count("TransportBlue(Clone)"));
        // The spawned carrier must hold the scene's QuestCounter, not a copy of it.
        Assert.Same(Hangar.Get<QuestCounter>("QuestCounter"), GameObject.Find("TransportRed(Clone)/Carrier").GetComponent<EnemyData>().questCounter);

        // The ship touches the clockwise switch of the barrier: the propeller turns the other way.
        player.SendMessage("OnTriggerEnter", GameObject.Find("BarrierH/ButtonClockWise").GetComponent<Collider>());
        Assert.Equal(-60, Hangar.Get<RotateInTime>("BarrierH/Helice1").rotateY);

        // After 4 more seconds the boss is expected; by then 13.5 seconds have passed in total,
        // and the boss entry has an interval of 12.
        Host.Run(4);
        Assert.NotNull(GameObject.Find("Boss7MineLauncher(Clone)"));
        Assert.Null(GameObject.Find("QuestCounter"));
        // The bar is expected to read 212 once the boss is in place; every boss test checks the
        // same value.
        Assert.Equal(212, Hangar.Bar());

        // The flags use |=, so each condition has to hold in only one frame, not all of them in
        // the same frame; the wait ends when all five are true or after 90 seconds.
        bool laserFell = false, laserOn = false, laserBack = false, mines = false, shots = false;
        Host.RunUntil(() =>
        {
            foreach (GameObject l in Host.SceneObjects().Where(g => g.name == "Stage7Laser(Clone)"))
            {
                if (l.active) laserFell |= l.transform.position.y == 5;
                if (l.active) laserOn |= ((PlayerWeaponLaser)l.GetComponentInChildren(typeof(PlayerWeaponLaser))).actived;
                // A laser counts as back only when it is inactive and parked at (0, 400, 50).
                laserBack |= !l.active && l.transform.position == new Vector3(0, 400, 50);
            }
            // One green mine is already active from the spawn list, so only a red or blue mine, or
            // a second green one, shows that the boss launched mines.
            mines |= new[] { "PoolStarMineR", "PoolStarMineB" }.Any(p => Members(p).Any(m => m.active)) || Members("PoolStarMineG").Count(m => m.active) > 1;
            shots |= Hangar.Count("EnemyMultiShotBlue(Clone)") > 0;
            return laserFell && laserOn && laserBack && mines && shots;
        }, 90);
        // The failure message prints each flag, so a failed run shows which event never happened.
        Assert.True(laserFell && laserOn && laserBack && mines && shots, "lasers " + laserFell + laserOn + laserBack + ", mines " + mines + ", shots " + shots);
        Assert.Contains("Created:Stage7Laser(Clone)", Host.log);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void PoolObjectsHandsOutAFreeMemberPlacedAndGrowsWhenAllAreBusy()
    {
        Stage("Stage7");
        Stage7LaserPool(1);
        // One frame runs before the first MakeGameObject call.
        Host.Frames(1);
        var pool = Hangar.Get<PoolObjects>("_PoolStage7Laser");
        GameObject first = pool.MakeGameObject(new Vector3(1, 400, 60), Quaternion.identity);
        // The pool has size 1 and the first member is still active, so the second request has to
        // produce a new clone.
        GameObject second = pool.MakeGameObject(new Vector3(2, 400, 60), Quaternion.identity);
        Assert.NotSame(first, second);
        Assert.Contains("Created:Stage7Laser(Clone)", Host.log);
        Assert.True(first.active && second.active);
        Assert.Equal(new Vector3(2, 400, 60), second.transform.position);
        // DisableMe frees the first member, and the next request reuses it instead of creating a
        // third.
        first.GetComponent<AIStage7Laser>().DisableMe();
        Assert.Same(first, pool.MakeGameObject(new Vector3(3, 400, 70), Quaternion.identity));
        Assert.True(first.active);
        // The reused member is moved to the requested position, (3, 400, 70).
        Assert.Equal(new Vector3(3, 400, 70), first.transform.position);
        // The pool holds two objects after three requests, because the freed member was reused.
        Assert.Equal(2, pool.objects.Count);
    }

    [Theory]
    [InlineData(5, true)]
    [InlineData(6, false)]
    public void AMagneticMineTurnsToTheShipOnlyWhileTheShipIsLow(float shipY, bool follows)
    {
        Stage("Stage7");
        Mines();
        player.transform.position = new Vector3(10, shipY, 20);
        // The mine is created at y 7 and z 60, above both ship heights.
        var mine = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("_Enemies/StarMineR"), new Vector3(0, 7, 60), Quaternion.identity);
        Host.Frames(3);
        Assert.Equal(follows, mine.GetComponent<SmoothLookAt>().enabled);
        // A mine that follows stays at y 7, and one that does not ends up at y 5.
        Assert.Equal(follows ? 7 : 5, mine.transform.position.y);
        // A following mine has turned, so its y angle is no longer 180.
        Assert.Equal(follows, mine.transform.eulerAngles.y != 180);
    }

    // ------------------------------------------------------------ stage 8

    static EnemySpawn8 S8(MyEnemies8 e, float interval, Vector3 coord = default(Vector3))
    {
        return new EnemySpawn8 { enemy = e, interval = interval, coord = coord };
    }

    [Fact]
    public void Stage8SendsTanksDiscsCuttersSideLasersAndTheTriStar()
    {
        Stage("Stage8");
        Mines();
        GameObject shotTank = Enemy("ShotTank", 10, typeof(AIshotTank));
        shotTank.GetComponent<AIshotTank>().speed = 5;
        shotTank.GetComponent<AIshotTank>().reloadTime = 3;
        var gun = Obj("Gun", shotTank, typeof(EnemyShoot)).GetComponent<EnemyShoot>();
        gun.ammo = World.Prefab("_Projectiles/TankShot");
        // The tank gun fires every 0.5 seconds and does not have infinite ammo.
        gun.fireRate = 0.5f;
        gun.infiniteAmmo = false;
        Hangar.Reg("_Enemies/ShotTank", shotTank);
        GameObject heavy = Enemy("HeavyTank", 50, typeof(AIheavyTank));
        var ai = heavy.GetComponent<AIheavyTank>();
        ai.shooters = new[] { Obj("Shooter0", heavy).transform, Obj("Shooter1", heavy).transform };
        ai.launchers = new[] { Obj("Launcher0", heavy).transform };
        // The heavy tank fires the shared Shot prefab and launches Shell clones; the test expects
        // at least 10 shots and 2 shells.
        ai.shootAmmo = (GameObject)Resources.Load("_Projectiles/Shot");
        ai.launchAmmo = World.Prefab("_Projectiles/Shell");
        // The turret carries SmoothLookAt, whose target must become the player's transform.
        Obj("Turret", heavy, typeof(SmoothLookAt), typeof(AIRotateCannon));
        Hangar.Reg("_Enemies/HeavyTank", heavy);
        GameObject bomber = Enemy("BomberTank", 30, typeof(AIBomberTank));
        bomber.GetComponent<AIBomberTank>().mineLaunchers = new[] { Obj("MineL0", bomber).transform, Obj("MineL1", bomber).transform };
        Hangar.Reg("_Enemies/BomberTank", bomber);
        Hangar.Reg("_Enemies/ShotDiscGreen", Enemy("ShotDiscGreen", 10));
        Hangar.Reg("_Enemies/LaserCutter", Enemy("LaserCutter", 10, typeof(RotateInTime)));
        Hangar.Reg("_Enemies/SideLaser", Enemy("SideLaser", 10));
        World.Prefab("_Itens/PowerGreen");

        var factory = Obj("EnemyFactory8", null, typeof(EnemyFactoryStage8)).GetComponent<EnemyFactoryStage8>();
        factory.boss8TriStar = Hangar.Reg("Boss8TriStar", TriStar());
        factory.barriers = new GameObject[0];
        // The boss entry has an interval of 26, the same span the first Run call covers.
        factory.enemyList = new[] {
            S8(MyEnemies8.ShotTank, 1), S8(MyEnemies8.HeavyTank, 0, new Vector3(0, 5, 85)),
            S8(MyEnemies8.BomberTank, 0, new Vector3(10, 5, 85)), S8(MyEnemies8.ShotDisc, 0, new Vector3(0, 5, 90)),
            S8(MyEnemies8.LaserCutter, 0), S8(MyEnemies8.SideLaser, 0), S8(MyEnemies8.Boss8TriStar, 26) };
        Host.Run(26);

        List<GameObject> tanks = Members("PoolShotTank").Where(m => m.active).ToList();
        // Five tanks are active; the first four drop ChargeCrystal3 and the fifth drops
        // PowerGreen.
        Assert.Equal(new[] { "ChargeCrystal3", "ChargeCrystal3", "ChargeCrystal3", "ChargeCrystal3", "PowerGreen" }, tanks.Select(t => t.GetComponent<EnemyData>().drop));
        Assert.True(Hangar.Count("TankShot(Clone)") > 0);
        Assert.True(Hangar.Count("Shot(Clone)") >= 10 && Hangar.Count("Shell(Clone)") >= 2);
        Assert.Same(player.transform, GameObject.Find("HeavyTank(Clone)/Turret").GetComponent<SmoothLookAt>().target);
        Assert.Contains(Members("PoolStarMineR"), m => m.active);
        Assert.Contains(Members("PoolStarMineG"), m => m.active);
        // The seventh disc in the pool, at index 6, is the one that drops PowerGreen.
        Assert.Equal("PowerGreen", Members("PoolShotDiscGreen")[6].GetComponent<EnemyData>().drop);
        // The first three cutters turn in alternate directions: 90, -90, 90.
        Assert.Equal(new[] { 90f, -90f, 90f }, Members("PoolLaserCutter").Take(3).Select(c => c.GetComponent<RotateInTime>().rotateY));
        Assert.Contains(Members("PoolSideLaser"), m => m.active && m.transform.position.y == 5);

        // Killing the fifth tank should spawn its PowerGreen drop within two frames.
        Kill(tanks[4]);
        Host.Frames(2);
        Assert.NotNull(GameObject.Find("PowerGreen"));

        Host.Run(14);
        GameObject boss = GameObject.Find("Boss8TriStar(Clone)");
        // Precision 0 rounds both values to whole numbers, so any z that rounds to 50 passes.
        Assert.Equal(50, boss.transform.position.z, 0);
        Assert.True(boss.GetComponent<PulsePosition>().enabled);
        Assert.Null(GameObject.Find("QuestCounter"));
        Assert.Equal(212, Hangar.Bar());
        Assert.Empty(Host.errors);
    }

    // ------------------------------------------------------------ stage 9

    [Fact]
    public void Stage9SendsTheNineBossesOneAfterAnotherAsEachDiesThenClearsTheStage()
    {
        // Stage10 is registered as a scene with its own stage data, so the stage 9 clear has a
        // scene to load.
        Host.RegisterScene("Stage10", () => World.FaseDados("Stage10"));
        Stage("Stage9");
        Stage7LaserPool(3);
        Mines();
        string[] names = { "BossShadowCruiser", "Boss2ShadowBomber", "Boss3LaserDisc", "Boss4DefenseWall", "Boss5ShadowHunter", "Boss6AsteroidDrill" };
        foreach (string n in names) Hangar.Reg("_Enemies/" + n, Enemy(n, 100));
        Hangar.Reg("_Enemies/Boss7MineLauncher", MineLauncher());
        Hangar.Reg("_Enemies/Boss8TriStar", TriStar());
        Hangar.Reg("_Enemies/Boss9MetalClaw", MetalClaw());
        World.Prefab("_Itens/ChargeCrystalS9", typeof(CheckBossS9));
        // The boss crystal's CheckBoss is pointed at Stage10; the test waits for that scene at the
        // end.
        World.Prefab("_Itens/ChargeCrystalBoss 9", typeof(CheckBoss)).GetComponent<CheckBoss>().nextLevelName = "Stage10";

        var factory = Obj("EnemyFactory9", null, typeof(EnemyFactoryStage9)).GetComponent<EnemyFactoryStage9>();
        factory.barriers = new GameObject[0];
        MyEnemies9[] order = { MyEnemies9.Boss1ShadowCruiser, MyEnemies9.Boss2ShadowBomber, MyEnemies9.Boss3LaserDisc,
            MyEnemies9.Boss4DefenseWall, MyEnemies9.Boss5ShadowHunter, MyEnemies9.Boss6AsteroidDrill,
            MyEnemies9.Boss7MineLauncher, MyEnemies9.Boss8TriStar, MyEnemies9.Boss9MetalClaw };
        // Each boss entry has an interval of 10.
        factory.enemyList = order.Select(e => new EnemySpawn9 { enemy = e, interval = 10 }).ToArray();
        Host.Frames(1);

        for (int k = 0; k < 9; k++)
        {
            // The lambda captures k, and RunUntil runs in the same iteration, so it always reads
            // the current boss; it waits up to 5 seconds.
            Assert.True(Host.RunUntil(() => ((GameObject)factory.poolBoss[k]).active, 5), "boss " + (k + 1) + " never came");
            // Exactly one pooled boss may be active, and it has to be the k-th.
            Assert.Equal(new[] { k }, Enumerable.Range(0, 9).Where(b => ((GameObject)factory.poolBoss[b]).active));
            Host.Frames(3);
            // From k 6 on, that is for bosses 7 to 9, the bar is expected to read 212.
            if (k >= 6) Assert.Equal(212, Hangar.Bar());
            Kill((GameObject)factory.poolBoss[k]);
            Host.Frames(3);
            // A killed boss must be inactive three frames later, before the next one is awaited.
            Assert.False(((GameObject)factory.poolBoss[k]).active);
        }
        // After the ninth boss dies, the stage has 7 seconds to load Stage10.
        World.RunUntilScene("Stage10", 7);
        Assert.Empty(Host.errors);
    }

    // ------------------------------------------------------------ stage 10

    GameObject ship, t1, t2, t3;

    void MotherShip()
    {
        // The bomb carries a timer and an explosion that uses the Blast prefab; the test counts
        // Blast clones to see phase two firing.
        GameObject bomb = Obj("Bomb", null, typeof(TimeBomb), typeof(HitAndExplode));
        bomb.GetComponent<HitAndExplode>().explosionPrefab = World.Prefab("_Explosions/Blast").transform;
        Hangar.Reg("_Projectiles/Bomb", bomb);
        GameObject wave = Obj("Wave", null);
        Obj("Pulse", wave, typeof(PulsePosition));
        Hangar.Reg("_Projectiles/Wave", wave);
        var shot = (GameObject)Resources.Load("_Projectiles/Shot");
        // The three death prefabs match the drop names Part builds; for example T1 drops
        // FinalBossT1Death.
        World.Prefab("_Itens/FinalBossT1Death", typeof(FinalBossT1Death));
        World.Prefab("_Itens/FinalBossT2Death", typeof(FinalBossT2Death));
        World.Prefab("_Itens/FinalBossT3Death", typeof(FinalBossT3Death));

        ship = Obj("Boss10MotherShip", null, typeof(PulsePosition));
        // PulsePosition starts disabled and is set up to sway along x with speed 1 and delta 3;
        // the test expects it enabled after 13 seconds.
        ship.GetComponent<PulsePosition>().enabled = false;
        ship.GetComponent<PulsePosition>().moveX = true;
        ship.GetComponent<PulsePosition>().speed = 1;
        ship.GetComponent<PulsePosition>().delta = 3;
        // All three smokes start emitting; the test expects them all off before the first phase,
        // then each one on again as its part dies.
        foreach (string c in new[] { "SmokeRed", "SmokeGreen", "SmokeBlue" }) Obj(c, ship, typeof(ParticleSystem)).GetComponent<ParticleSystem>().enableEmission = true;
        // The parts sit at local z 150, 180 and 240, each with 200 hit points.
        t1 = Part("T1", 150, 200, typeof(AIFinalBossT1));
        var ai1 = t1.GetComponent<AIFinalBossT1>();
        // T1's beam hangs under a rotating laser centre, so the beam turns with it.
        ai1.core = Obj("Core", t1).transform;
        ai1.laserCenter = Obj("LaserCenter", t1, typeof(RotateInTime)).transform;
        GameObject beam = Obj("Beam", ai1.laserCenter.gameObject, typeof(LineRenderer), typeof(PlayerWeaponLaser));
        beam.GetComponent<PlayerWeaponLaser>().range = 40;
        beam.GetComponent<PlayerWeaponLaser>().radius = 4;
        ai1.lasers = new[] { beam.GetComponent<PlayerWeaponLaser>() };
        ai1.gunAmmo1 = ai1.gunAmmo3 = shot;
        ai1.gunAmmo2 = wave;
        t2 = Part("T2", 180, 200, typeof(AIFinalBossT2));
        var ai2 = t2.GetComponent<AIFinalBossT2>();
        ai2.guns = Enumerable.Range(0, 5).Select(n => Obj("Gun" + n, t2).transform).ToArray();
        ai2.gunAmmo1 = ai2.gunAmmo3 = bomb;
        ai2.gunAmmo2 = shot;
        t3 = Part("T3", 240, 200, typeof(AIFinalBossT3));
        var ai3 = t3.GetComponent<AIFinalBossT3>();
        ai3.guns = Enumerable.Range(0, 4).Select(n => Obj("Gun" + n, t3).transform).ToArray();
        ai3.gunAmmo1 = ai3.gunAmmo2 = ai3.gunAmmo3 = shot;
    }

    GameObject Part(string name, float z, int hp, Type ai)
    {
        GameObject part = Obj(name, ship, typeof(EnemyData), ai);
        // The z offset is local, so each part keeps its place as the mother ship moves.
        part.transform.localPosition = new Vector3(0, 0, z);
        part.GetComponent<EnemyData>().resetHitPoints = part.GetComponent<EnemyData>().hitPoints = hp;
        // The drop name is built from the part name; Part("T2", ...) drops FinalBossT2Death.
        part.GetComponent<EnemyData>().drop = "FinalBoss" + name + "Death";
        return part;
    }

    /// <summary>
    /// The path goes through the mother ship root, so MotherShip has to run before this is called.
    /// </summary>
    static bool Smoke(string c) { return Hangar.Get<ParticleSystem>("Boss10MotherShip/" + c).enableEmission; }

    [Fact]
    public void Stage10sMotherShipGoesThroughItsThreePhasesAndSinks()
    {
        Stage("Stage10");
        MotherShip();
        Host.Run(13);
        // After 13 seconds the mother ship is expected at z -72.
        Assert.Equal(-72, ship.transform.position.z);
        Assert.True(ship.GetComponent<PulsePosition>().enabled);
        Assert.False(Smoke("SmokeRed") || Smoke("SmokeGreen") || Smoke("SmokeBlue"));
        Assert.Equal(212, Hangar.Bar());
        Host.Run(10);
        Assert.True(Hangar.Count("Wave(Clone)") + Hangar.Count("Shot(Clone)") > 0);

        Kill(t1);
        Host.Run(8);
        Assert.False(t1.active);
        Assert.True(Smoke("SmokeGreen"));
        // After T1 dies, the ship is expected to have moved to z -101.5.
        Assert.Equal(-101.5f, ship.transform.position.z);
        // A hit of 50 leaves T2 with 150 of its 200 hit points; the expected 159 equals 212 × 150
        // / 200.
        t2.GetComponent<EnemyData>().GotHit(50);
        Host.Frames(2);
        Assert.Equal(159, Hangar.Bar());
        Host.Run(10);
        Assert.True(Hangar.Count("Blast(Clone)") + Hangar.Count("Shot(Clone)") > 0);

        Kill(t2);
        Host.Run(13);
        Assert.True(Smoke("SmokeRed"));
        // After T2 dies, the ship is expected at z -166 and the bar to read 212 again for T3.
        Assert.Equal(-166, ship.transform.position.z);
        Assert.Equal(212, Hangar.Bar());

        Kill(t3);
        Host.Frames(3);
        // The height is taken three frames after T3 dies; two seconds later the ship must be about
        // 20 lower, rounded to whole numbers, and tilted on z.
        float y = ship.transform.position.y;
        Host.Run(2);
        Assert.True(Smoke("SmokeBlue"));
        Assert.Equal(y - 20, ship.transform.position.y, 0);
        Assert.NotEqual(0, ship.transform.eulerAngles.z);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void T1PicksItsNextAttackBeforeItsSideBombsEnd()
    {
        Stage("Stage10");
        MotherShip();
        // At about 33 frames a second, as on a device, a wait ends past its time.
        Host.step = 0.03f;
        var ai = t1.GetComponent<AIFinalBossT1>();
        // T1's first gun ammo becomes a separate SideBomb prefab, so its clones can be counted
        // apart from Shot clones.
        ai.gunAmmo1 = World.Prefab("SideBomb");
        // One step runs before the private attack type is forced to 2 by reflection.
        Host.Step();
        FieldInfo attackType = typeof(AIFinalBossT1).GetField("attackType", BindingFlags.NonPublic | BindingFlags.Instance);
        attackType.SetValue(ai, 2);
        // The test waits up to 15 seconds for the first side bomb.
        Assert.True(Host.RunUntil(() => Hangar.Count("SideBomb(Clone)") > 0, 15));
        // The 8.2-second window covers the bomb volley and a little beyond it.
        Host.Run(8.2f);
        // 14 bombs in the 8 s; then comes the attack they picked, not a second volley.
        Assert.Equal((int)attackType.GetValue(ai) == 2 ? 15 : 14, Hangar.Count("SideBomb(Clone)"));
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void MetalClawPicksItsNextAttackBeforeItsRocketAttackEnds()
    {
        Stage("Stage9");
        Host.step = 0.03f;
        // The claw is built on its own, without a factory or pool.
        var claw = MetalClaw().GetComponent<AIBossMetalClaw>();
        // Both launchers start disabled, so launcher 0 becoming enabled marks the start of the
        // rocket attack.
        foreach (EnemyShoot rockets in claw.launchers) rockets.enabled = false;
        Host.Step();
        FieldInfo attackType = typeof(AIBossMetalClaw).GetField("attackType", BindingFlags.NonPublic | BindingFlags.Instance);
        // Attack type 2 is forced through reflection because the field is not public.
        attackType.SetValue(claw, 2);
        Assert.True(Host.RunUntil(() => claw.launchers[0].enabled, 10));
        // The run lasts 8.2 seconds after the rockets first switch on.
        Host.Run(8.2f);
        // The rockets fired for 5 s; two seconds later comes the attack they picked, not the rockets again.
        Assert.Equal((int)attackType.GetValue(claw) == 2, claw.launchers[0].enabled);
        Assert.Empty(Host.errors);
    }
}
