// Stages 1 to 3, each a host setup of the stage from its first wave to its boss.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Hangar;

public class Stage1to3Tests
{
    /// <summary>
    /// xUnit makes a new instance of the class for each test, so World.Reset runs before every test
    /// and each test starts with an empty seen map.
    /// </summary>
    public Stage1to3Tests() { World.Reset(); }

    /// <summary>
    /// Maps each spawned clone's name to the Time.time of the first Seen call that found it active.
    /// Only the first clone of a name is stored, so a later clone with the same name keeps the
    /// earlier time.
    /// </summary>
    private readonly Dictionary<string, float> seen = new Dictionary<string, float>();

    /// <summary>Notes when each spawned thing first shows up in the play area; true once this one has.
    /// (Call it after the pools' first frames: their enemies are out for two frames before TurnOff.)</summary>
    private bool Seen(string name)
    {
        // Scans the whole scene on every call and skips objects that are inactive, at y 100 or
        // above, or without the (Clone) suffix. The stored time is that of the polling call, so it
        // trails the real spawn by up to one poll interval.
        foreach (GameObject go in Host.SceneObjects())
            if (go.activeInHierarchy && go.transform.position.y < 100 && go.name.EndsWith("(Clone)") && !seen.ContainsKey(go.name))
                seen[go.name] = Time.time;
        // A name without the (Clone) suffix is never stored, so the predicates' !Seen("") is
        // always true. Its only job is to run the scan on each poll of RunUntil.
        return seen.ContainsKey(name);
    }

    /// <summary>
    /// Takes (name, time) pairs. Each name must have been recorded, at a time from 0.01 s before to
    /// 0.1 s after the expected one; the wider upper margin covers the polling lag. For an expected
    /// 5, the window is 4.99 to 5.1. Convert.ToSingle lets the times be written as int or float. An
    /// odd-length list fails when it reads the missing time.
    /// </summary>
    private void AssertSeenAt(params object[] nameAndTime)
    {
        for (int i = 0; i < nameAndTime.Length; i += 2)
        {
            Assert.True(seen.ContainsKey((string)nameAndTime[i]), nameAndTime[i] + " never came");
            Assert.InRange(seen[(string)nameAndTime[i]], Convert.ToSingle(nameAndTime[i + 1]) - 0.01f, Convert.ToSingle(nameAndTime[i + 1]) + 0.1f);
        }
    }

    /// <summary>
    /// Builds spawn rows from flat (interval, enemy, coord) triples by setting the public fields of
    /// those names through reflection. This lets one helper fill EnemySpawn, EnemySpawn2 and
    /// EnemySpawn3. The argument count must be a multiple of three, and each coord must be a boxed
    /// Vector3 for the unboxing cast.
    /// </summary>
    private static T[] Schedule<T>(params object[] rows) where T : new()
    {
        var list = new List<T>();
        for (int i = 0; i < rows.Length; i += 3)
        {
            var row = new T();
            // Convert.ToSingle accepts the int intervals the schedules pass, such as 4, which a
            // direct (float) unbox of a boxed int would reject.
            typeof(T).GetField("interval").SetValue(row, Convert.ToSingle(rows[i]));
            typeof(T).GetField("enemy").SetValue(row, rows[i + 1]);
            typeof(T).GetField("coord").SetValue(row, (Vector3)rows[i + 2]);
            list.Add(row);
        }
        return list.ToArray();
    }

    /// <summary>
    /// Returns the transform of a part made at (x, 0, z) under parent. The bosses' cannons and
    /// launchers and the chain's waypoints are built with it.
    /// </summary>
    private static Transform Point(GameObject parent, string name, float x, float z)
    {
        return Part(parent, name, new Vector3(x, 0, z)).transform;
    }

    /// <summary>The boss's coming, common to the stages: its music, its health bar, its first attack.</summary>
    private static void BossComes(AudioClip music, Func<bool> attacks, float within)
    {
        // Called right after the boss is first seen. After 0.1 s the bar must read a full 212 and
        // the QuestCounter must be gone. The attack predicate then has the given seconds to turn
        // true. Only after that is the camera's AudioSource checked: its clip must be the same
        // music instance, and it must be playing.
        Host.Run(0.1f);
        Assert.Equal(212, Bar());
        Assert.Null(GameObject.Find("QuestCounter"));
        Assert.True(Host.RunUntil(attacks, within), "the boss never attacked");
        AudioSource audio = GameObject.Find("Cenario/Main Camera").GetComponent<AudioSource>();
        Assert.Same(music, audio.clip);
        Assert.True(audio.isPlaying);
    }

    /// <summary>The boss's fall: the bar follows its hits down to empty, its score, CheckBoss's stage clear.</summary>
    private static void BossFalls(DadosSys sys, string boss, string next)
    {
        // Boss passes 300 to Enemy. A 150 hit therefore halves the bar from 212 to 106, and two
        // 200 hits take it past zero. The score must then rise by exactly the 5000 Boss passes as
        // well. The points are read before the first hit, so only the boss's score is counted.
        GameObject bossObject = Find(boss);
        double points = sys.GetPontos();
        Hit(bossObject, 150);
        // One step lets the bar catch up with the first hit before it is read.
        Host.Step();
        Assert.Equal(106, Bar());
        Hit(bossObject, 200);
        Hit(bossObject, 200);
        // Three frames let the death, the score and the deactivation settle before they are
        // checked.
        Host.Frames(3);
        Assert.Equal(0, Bar());
        Assert.False(bossObject.active);
        Assert.Equal(points + 5000, sys.GetPontos());
        // The clear text has 2.5 s to show, and the next scene then has 4.5 s to load. Any error
        // logged during the whole test fails it here.
        Assert.True(Host.RunUntil(() => Host.Texts("Box").Contains("MISSION COMPLETED!"), 2.5f));
        World.RunUntilScene(next, 4.5f);
        Assert.Empty(Host.errors);
    }

    /// <summary>
    /// All three bosses start from this setup. The RandomNumber range of 1 to 4 stands unless a
    /// stage narrows it, as stage 2 does to 2 to 3.
    /// </summary>
    private static GameObject Boss(string name, Type ai, float zspeed)
    {
        GameObject boss = Enemy(name, 300, 5000, zspeed, typeof(RandomNumber), ai);
        boss.GetComponent<EnemyData>().explosion = "BossExplosion";
        boss.GetComponent<RandomNumber>().minValue = 1;
        boss.GetComponent<RandomNumber>().maxValue = 4;
        return boss;
    }

    private static GameObject Needle()
    {
        GameObject needle = Enemy("DarkNeedle", 10, 100, 0, typeof(AIDarkNeedle));
        needle.AddComponent<MeshRenderer>().materials = new[] { new Material(), new Material(), new Material() };
        needle.GetComponent<AIDarkNeedle>().color = new[] { Color.blue, Color.blue, Color.blue, Color.red, Color.red, Color.red };
        return needle;
    }

    /// <summary>A head and two links, each following the one before; the head flies the path.</summary>
    private static GameObject ShockChain()
    {
        // The path and its two waypoints, at z 40 and 80, hang under the chain root. All three
        // links share that path.
        GameObject chain = Part(null, "ShockChain", Vector3.zero, typeof(AIShockChain));
        GameObject path = Part(chain, "Path", Vector3.zero, typeof(EnemyPath));
        var enemyPath = path.GetComponent<EnemyPath>();
        enemyPath.wayPoints = new[] { Point(path, "P0", 0, 40), Point(path, "P1", -10, 80) };
        enemyPath.waypointTime = 2;
        var tails = new List<GameObject>();
        foreach (string link in new[] { "Head", "Link1", "Link2" })
        {
            // tails.Count grows each pass, so the links sit 5 apart along z: Head at 0, Link1 at
            // -5, Link2 at -10. The head follows nothing, and each link follows the one added
            // before it.
            GameObject tail = Target(chain, link, new Vector3(0, 0, -5 * tails.Count), 10, 100, typeof(AIShockChainDestroy), typeof(AIShockChainFollow));
            tail.GetComponent<AIShockChainDestroy>().myPath = path;
            tail.GetComponent<AIShockChainFollow>().target = tails.Count > 0 ? tails.Last().transform : null;
            tail.GetComponent<AIShockChainFollow>().smoothTime = 3;
            tails.Add(tail);
        }
        // The head exists only after the loop, so the path's ship is set here and not together
        // with the waypoints.
        enemyPath.myShip = tails[0].transform;
        chain.GetComponent<AIShockChain>().tails = tails.ToArray();
        return chain;
    }

    [Fact]
    public void Stage1WavesComeAtTheirTimesAndTheShadowCruiserFallsToTheStageClear()
    {
        DadosSys sys = Stage("Stage1", "Stage2");
        GameObject shot = Shot("EnemyShot");
        Reg("_Enemies/DarkNeedle", Needle());
        GameObject cross = Enemy("CrossShip", 20, 150, 0, typeof(AICrossShip));
        cross.GetComponent<AICrossShip>().deltaSpeed = 10;
        cross.GetComponent<AICrossShip>().resetHorizontalSpeed = 10;
        Gun(cross, "Gun", shot, 1);
        Reg("_Enemies/CrossShip", cross);
        Gun(Reg("_Enemies/BomberShip", Enemy("BomberShip", 40, 300, -10)), "Bombs", shot, 1.5f);
        Gun(Reg("_Enemies/DualCannon", Enemy("DualCannon", 60, 400, -8)), "Cannon", shot, 1);
        GameObject star = Enemy("MetalStar", 10, 100, 0, typeof(AIMetalStar));
        star.GetComponent<AIMetalStar>().horizontalSpeed = 10;
        Gun(star, "Cannon", shot, 1).gameObject.AddComponent<SmoothLookAt>();
        Reg("_Enemies/MetalStar", star);
        Reg("_Enemies/ShockChain", ShockChain());

        GameObject meteor = Part(null, "MeteorField", Vector3.zero, typeof(EnemyMove));
        meteor.GetComponent<EnemyMove>().zspeed = -15;
        Target(Part(meteor, "MeteorRadar", Vector3.zero), "Modelo", Vector3.zero, 30, 500);
        Reg("_Enemies/MeteorField", meteor);

        GameObject boss = Boss("BossShadowCruiser", typeof(AIBossShadowCruiser), -10);
        boss.GetComponent<EnemyMove>().xspeed = 2;
        var cruiser = boss.GetComponent<AIBossShadowCruiser>();
        cruiser.enemyShot = shot;
        cruiser.enemyMultiShot = Shot("MultiShot");
        cruiser.cannons = new[] { Point(boss, "Cannon1", -3, -2), Point(boss, "Cannon2", 3, -2) };
        cruiser.multiShots = new[] { Point(boss, "Multi1", -5, 0), Point(boss, "Multi2", 5, 0) };
        cruiser.myStarShoot = Gun(boss, "StarGun", shot, 0.3f);
        cruiser.myStarShoot.gameObject.AddComponent<SmoothLookAt>();
        Reg("_Enemies/BossShadowCruiser", boss);

        var factory = new GameObject("EnemyFactory").AddComponent<EnemyFactory>();
        factory.bossMusic = new AudioClip();
        // The intervals add up from the start. The needle comes at 1, the cross at 1+4 = 5, then
        // the bomber at 8, the dual cannon at 11, the chain at 14, the star at 17, the meteor at
        // 20 and the boss at 23. These are the times AssertSeenAt checks below.
        factory.enemyList = Schedule<EnemySpawn>(1, MyEnemies.DarkNeedle, new Vector3(0, 4, 100), 4, MyEnemies.CrossShip, new Vector3(-10, 4, 60),
            3, MyEnemies.BomberShip, new Vector3(20, 4, 100), 3, MyEnemies.DualCannon, new Vector3(20, 4, 100), 3, MyEnemies.ShockChain, new Vector3(0, 4, 100),
            3, MyEnemies.MetalStar, new Vector3(15, 4, 80), 3, MyEnemies.MeteorField, new Vector3(0, 4, 100), 3, MyEnemies.Boss, Vector3.zero);

        // Recording starts half a second in. The wait ends when a root object named Meteor
        // appears, within 20 s, and every wave is recorded along the way.
        Host.Run(0.5f);
        Assert.True(Host.RunUntil(() => !Seen("") && GameObject.Find("/Meteor"), 20));
        // Two frames pass before the hit. The 30 damage equals the 30 that Target gave the Modelo,
        // and 0.6 s later two capsules must be out.
        Host.Frames(2);
        Hit(GameObject.Find("/Meteor/MeteorRadar/Modelo"), 30);
        Host.Run(0.6f);
        Assert.Equal(2, Count("Capsule(Clone)"));
        // The boss has 3.5 s after the meteor to show. Only then are all recorded times compared,
        // so a late wave fails on its window and a missing one fails with "never came".
        Assert.True(Host.RunUntil(() => Seen("BossShadowCruiser(Clone)"), 3.5f));
        AssertSeenAt("DarkNeedle(Clone)", 1, "CrossShip(Clone)", 5, "BomberShip(Clone)", 8, "DualCannon(Clone)", 11, "ShockChain(Clone)", 14,
            "MetalStar(Clone)", 17, "BossShadowCruiser(Clone)", 23);
        // Some enemy has fired by now, because a shot clone was recorded.
        Assert.True(seen.ContainsKey("EnemyShot(Clone)"));
        // The cruiser has two multi-shot points, and two MultiShot clones out at once count as its
        // first attack.
        BossComes(factory.bossMusic, () => Count("MultiShot(Clone)") == 2, 4.5f);
        BossFalls(sys, "BossShadowCruiser(Clone)", "Stage2");
    }

    [Fact]
    public void AReusedDarkNeedleDivesAgain()
    {
        // A pool of one needle is used twice. In each life the needle has 3 s to dive below z -10
        // at y 5, then 2 s to go inactive.
        Stage("Stage1", "Stage2");
        Reg("_Enemies/DarkNeedle", Needle());
        PoolEnemies pool = Pool("DarkNeedle", 1);
        for (int life = 1; life <= 2; life++)
        {
            GameObject needle = pool.MakeEnemy(new Vector3(0, 0, 20), Quaternion.identity);
            // y is compared exactly with 5, so the needle must hold that height during the dive.
            Assert.True(Host.RunUntil(() => needle.transform.position.z < -10 && needle.transform.position.y == 5, 3), "life " + life + ": no dive");
            Assert.True(Host.RunUntil(() => !needle.active, 2), "life " + life + ": still out");
        }
        // A single pooled object after two lives means the second MakeEnemy reused the first
        // needle instead of adding another.
        Assert.Single(pool.enemies);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void AShockChainHidesTheLineToADeadLinkAndSwitchesOffOnceItsLinksAreDead()
    {
        Stage("Stage1", "Stage2");
        // The chain is instantiated directly at (0, 4, 60), not through a factory. Two frames let
        // its scripts start before the links are looked up by name.
        var chain = (GameObject)UnityEngine.Object.Instantiate(Reg("_Enemies/ShockChain", ShockChain()), new Vector3(0, 4, 60), Quaternion.identity);
        Host.Frames(2);
        GameObject link1 = Find("Link1"), link2 = Find("Link2");
        // The 10 damage equals the value Target gave each link, so one hit kills Link1. Link2,
        // which follows it, must then hide its line while the chain stays on.
        Hit(link1, 10);
        Host.Frames(4);
        Assert.False(link2.GetComponent<LineRenderer>().enabled);
        Assert.True(chain.active);
        // Once both links are dead, the chain switches off even though the head was never hit.
        Hit(link2, 10);
        Host.Frames(4);
        Assert.False(chain.active);
        Assert.Empty(Host.errors);
    }

    private static GameObject[] Barriers()
    {
        // Registers three barrier prefabs, _Barriers/0 to 2, each moving at zspeed -10. The stage
        // 2 row with x 1 is later expected as Barrier1, and the stage 3 row with x 2 as Barrier2.
        return new[] { 0, 1, 2 }.Select(i => { GameObject b = Part(null, "Barrier" + i, Vector3.zero, typeof(EnemyMove)); b.GetComponent<EnemyMove>().zspeed = -10; return Reg("_Barriers/" + i, b); }).ToArray();
    }

    private static PlayerWeaponLaser ActiveLaser(string owner)
    {
        GameObject go = Find(owner);
        // Returns the first laser in the named object or its children, or null when no object has
        // that name. The predicates call it twice, first as a null check, because reading actived
        // on null would throw.
        return go ? (PlayerWeaponLaser)go.GetComponentInChildren(typeof(PlayerWeaponLaser)) : null;
    }

    [Fact]
    public void Stage2WavesTheQuestLauncherThatStopsWithItsWallAndTheShadowBomberWithItsDrones()
    {
        DadosSys sys = Stage("Stage2", "Stage3");
        GameObject shot = Shot("EnemyShot");
        GameObject missile = Enemy("DoubleMissile", 20, 150, 0, typeof(AIDoubleMissile));
        missile.GetComponent<AIDoubleMissile>().deltaSpeed = 10;
        missile.GetComponent<AIDoubleMissile>().resetHorizontalSpeed = 10;
        missile.GetComponent<AIDoubleMissile>().weaponL = Gun(missile, "GunL", shot, 1);
        missile.GetComponent<AIDoubleMissile>().weaponR = Gun(missile, "GunR", shot, 1);
        Reg("_Enemies/DoubleMissile", missile);
        Gun(Reg("_Enemies/QuadShooter", Enemy("QuadShooter", 30, 200, -8)), "Gun", shot, 1);
        GameObject mine = Enemy("StarMine", 10, 100, -6, typeof(MoveToPlayer));
        mine.GetComponent<MoveToPlayer>().detectionRange = 40;
        mine.GetComponent<MoveToPlayer>().goAceleration = 10;
        mine.GetComponent<MoveToPlayer>().maxSpeed = 10;
        Reg("_Enemies/StarMine", mine);

        GameObject launcher = Enemy("Quest2launcher", 100, 300, -2, typeof(AIQuest2launcher));
        var quest2 = launcher.GetComponent<AIQuest2launcher>();
        Target(launcher, "MainLauncher", Vector3.forward, 30, 800);
        Target(launcher, "Quest2Wall", new Vector3(0, 0, -1), 20, 100);
        quest2.weaponSideL = Gun(launcher, "GunL", shot, 0.5f);
        quest2.weaponSideR = Gun(launcher, "GunR", shot, 0.5f);
        quest2.weaponLaser = Laser(launcher, "LauncherLaser");
        Reg("_Enemies/Quest2launcher", launcher);

        GameObject boss = Boss("BossShadowBomber", typeof(AIBossShadowBomber), -10);
        boss.GetComponent<RandomNumber>().minValue = 2;
        boss.GetComponent<RandomNumber>().maxValue = 3;
        var bomber = boss.GetComponent<AIBossShadowBomber>();
        bomber.enemyMissile = shot;
        GameObject guided = Enemy("GuidedMissile", 5, 10, 0, typeof(EnemyGuideMissileControl));
        guided.GetComponent<EnemyGuideMissileControl>().speed = 20;
        bomber.enemyGuidedM = Reg("_Enemies/GuidedMissile", guided);
        bomber.midLaunchers = new[] { Point(boss, "Mid", 0, -3) };
        bomber.sideLaunchers = new[] { Point(boss, "SideL", -5, 0), Point(boss, "SideR", 5, 0) };
        foreach (string side in new[] { "Right", "Left" })
        {
            GameObject drone = Part(boss, "LaserDrone(" + side + ")", Vector3.zero, typeof(IABoss2LaserDrone));
            drone.GetComponent<IABoss2LaserDrone>().moveSpeed = 1;
            drone.GetComponent<IABoss2LaserDrone>().rotationSpeed = 2;
            Laser(drone, "DroneLaser");
            if (side == "Right") bomber.laserDroneRight = drone; else bomber.laserDroneLeft = drone;
        }

        var factory = new GameObject("EnemyFactory").AddComponent<EnemyFactoryStage2>();
        factory.bossMusic = new AudioClip();
        factory.boss2ShadowBomber = Reg("_Enemies/BossShadowBomber", boss);
        factory.barriers = Barriers();
        // The times add up to 1, 4, 6 and 8, then 10 for the launcher and 22 for the boss.
        factory.enemyList = Schedule<EnemySpawn2>(1, MyEnemies2.DoubleMissile, new Vector3(0, 4, 100), 3, MyEnemies2.QuadShooter, new Vector3(-20, 4, 90),
            2, MyEnemies2.StarMine, new Vector3(-20, 4, 100), 2, MyEnemies2.Barrier, new Vector3(1, 0, 0), 2, MyEnemies2.Quest2, new Vector3(0, 4, 80),
            12, MyEnemies2.Boss2ShadowBomber, Vector3.zero);

        Host.Run(0.5f);
        // The wait ends once the launcher's laser is on. That must happen at 14 to 14.1 s, four
        // seconds after its row at 10.
        Assert.True(Host.RunUntil(() => !Seen("") && ActiveLaser("Quest2") && ActiveLaser("Quest2").actived, 14));
        AssertSeenAt("DoubleMissile(Clone)", 1, "QuadShooter(Clone)", 4, "StarMine(Clone)", 6, "Barrier1(Clone)", 8);
        Assert.InRange(Time.time, 14, 14.1f);
        Assert.True(Find("GunL").GetComponent<EnemyShoot>().enabled);
        PlayerWeaponLaser laser = ActiveLaser("Quest2");
        // The 20 damage equals the wall's value from Target. 2.1 s later the laser must be off,
        // and it must stay off for the next full 4 s while the main launcher is still up.
        Hit(GameObject.Find("/Quest2/Quest2Wall"), 20);
        Host.Run(2.1f);
        Assert.False(laser.actived);
        Assert.False(Host.RunUntil(() => laser.actived, 4));
        // Only now is the main launcher hit with the 30 it was given, and it must drop two
        // capsules.
        Hit(GameObject.Find("/Quest2/MainLauncher"), 30);
        Host.Run(0.6f);
        Assert.Equal(2, Count("Capsule(Clone)"));

        // Play is at about 20.7 s (14 + 2.1 + 4 + 0.6). The boss has 2 s to show and must be
        // recorded at 22.
        Assert.True(Host.RunUntil(() => Seen("BossShadowBomber(Clone)"), 2));
        AssertSeenAt("BossShadowBomber(Clone)", 22);
        // With the roll narrowed to 2 to 3, the first attack counted is two guided missiles out at
        // once.
        BossComes(factory.bossMusic, () => Count("GuidedMissile(Clone)") == 2, 5.5f);
        // The right drone's lookup doubles as the null check. Both drones' lasers must be on
        // together within 8.5 s.
        Assert.True(Host.RunUntil(() => ActiveLaser("LaserDrone(Right)") && ActiveLaser("LaserDrone(Right)").actived && ActiveLaser("LaserDrone(Left)").actived, 8.5f));
        BossFalls(sys, "BossShadowBomber(Clone)", "Stage3");
    }

    [Fact]
    public void Stage3WavesTheirLasersAndTheLaserDisc()
    {
        DadosSys sys = Stage("Stage3", "Stage4");
        Part(Reg("_Explosions/powerRing", Part(null, "powerRing", Vector3.zero)), "Modelo", Vector3.zero);
        GameObject shot = Shot("EnemyShot");
        GameObject wing = Enemy("WingShooter", 20, 150, 0, typeof(AIWingShooter));
        var ai = wing.GetComponent<AIWingShooter>();
        // A chained assignment that gives all three speeds the value 10.
        ai.deltaSpeed = ai.resetHorizontalSpeed = ai.forwardSpeed = 10;
        ai.weapon = Gun(wing, "Gun", shot, 1);
        Reg("_Enemies/WingShooter", wing);
        foreach (string name in new[] { "LaserFighter", "VLaser" })
        {
            // LaserFighter and VLaser are built the same way: one laser each, with one second of
            // attack delay and attack time. They differ only in their spawn rows.
            GameObject fighter = Enemy(name, 30, 200, -5, typeof(PulsePosition), typeof(AILaserV));
            fighter.GetComponent<PulsePosition>().moveX = true;
            fighter.GetComponent<PulsePosition>().speed = 1;
            fighter.GetComponent<PulsePosition>().delta = 5;
            fighter.GetComponent<AILaserV>().lasers = new[] { Laser(fighter, "Laser" + name) };
            fighter.GetComponent<AILaserV>().attackDelay = 1;
            fighter.GetComponent<AILaserV>().attackTime = 1;
            Reg("_Enemies/" + name, fighter);
        }
        Gun(Reg("_Enemies/GyroShooter", Enemy("GyroShooter", 10, 100, -5, typeof(RotateInTime))), "Gun", shot, 1);

        GameObject boss = Boss("BossLaserDisc", typeof(AIBossLaserDisc), 0);
        boss.AddComponent<RotateInTime>();
        var disc = boss.GetComponent<AIBossLaserDisc>();
        disc.starLauncher = Point(boss, "StarLauncher", 0, -3);
        disc.starAmmo = shot;
        disc.guns = new[] { Gun(boss, "DiscGun1", shot, 0.5f), Gun(boss, "DiscGun2", shot, 0.5f) };
        disc.lasers = new[] { Laser(boss, "DiscLaser1"), Laser(boss, "DiscLaser2") };

        var factory = new GameObject("EnemyFactory").AddComponent<EnemyFactoryStage3>();
        factory.bossMusic = new AudioClip();
        factory.boss3LaserDisc = Reg("_Enemies/BossLaserDisc", boss);
        factory.barriers = Barriers();
        // The times add up to 1, 4, 7, 11, 13 and 16, the values AssertSeenAt checks. Both laser
        // ships start at y 90, and the barrier row's x of 2 is later expected as Barrier2.
        factory.enemyList = Schedule<EnemySpawn3>(1, MyEnemies3.WingShooter, new Vector3(0, 4, 100), 3, MyEnemies3.LaserFighter, new Vector3(-30, 90, 70),
            3, MyEnemies3.VLaser, new Vector3(0, 90, 70), 4, MyEnemies3.GyroShooter, new Vector3(32, 4, 40), 2, MyEnemies3.Barrier, new Vector3(2, 0, 0),
            3, MyEnemies3.Boss3LaserDisc, new Vector3(0, 4, 110));

        Host.Run(0.5f);
        // The VLaser spawned at 7 must fire at 8 to 8.1 s, one second after it appeared.
        Assert.True(Host.RunUntil(() => !Seen("") && ActiveLaser("VLaser(Clone)") && ActiveLaser("VLaser(Clone)").actived, 9));
        Assert.InRange(Time.time, 8, 8.1f);
        // By the time it fires, it must have come down from y 90 to y 4, compared to three
        // decimals.
        Assert.Equal(4, Find("VLaser(Clone)").transform.position.y, 3);
        Assert.True(Host.RunUntil(() => Seen("BossLaserDisc(Clone)"), 8));
        AssertSeenAt("WingShooter(Clone)", 1, "LaserFighter(Clone)", 4, "VLaser(Clone)", 7, "GyroShooter(Clone)", 11, "Barrier2(Clone)", 13, "BossLaserDisc(Clone)", 16);
        // The disc's first attack counts as begun when its first gun is enabled, which must happen
        // within 8.5 s.
        BossComes(factory.bossMusic, () => Find("DiscGun1").GetComponent<EnemyShoot>().enabled, 8.5f);
        // The trial, short of network points, sends the clear of stage 3 to the records, not to Stage4.
        BossFalls(sys, "BossLaserDisc(Clone)", "Recordes");
    }
}
