// Stages 4 to 6 (rooms and switches, battleships and the hack, asteroids and
// radiation) and their bosses (DefenseWall, ShadowHunter, AsteroidDrill).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class Stage4to6Tests
{
    /// <summary>
    /// One shared instance of each texture for the whole class. Tests read a switch's state with
    /// Assert.Same on its rendered texture.
    /// </summary>
    static readonly Texture2D on = new Texture2D(), off = new Texture2D();
    /// <summary>
    /// One shared clip, compared by reference with the camera's AudioSource clip once a boss
    /// arrives.
    /// </summary>
    static readonly AudioClip bossMusic = new AudioClip();

    /// <summary>
    /// xUnit makes a new instance per test, so World.Reset runs before each one. The static
    /// textures and clip persist across tests.
    /// </summary>
    public Stage4to6Tests() { World.Reset(); }

    // ---------------------------------------------------------------- host setup

    /// <summary>A scene object (or a prefab part) with the scripts, at a local position.</summary>
    static GameObject Obj(string name, GameObject parent, float x, float y, float z, params Type[] scripts)
    {
        // Scripts are added before parenting, and the local position is set after it. So x, y, z
        // are relative to the parent, or world coordinates when parent is null.
        var go = new GameObject(name);
        foreach (Type t in scripts) go.AddComponent(t);
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>An enemy prefab's root (tag enemy, EnemyData with its hit points, EnemyMove), unregistered.</summary>
    static GameObject Enemy(string name, int hitPoints, params Type[] scripts)
    {
        // hitPoints and resetHitPoints get the same value. An EnemyMove is added only when the
        // passed scripts did not already include one, so it is never doubled. Callers register the
        // root themselves.
        GameObject go = Obj(name, null, 0, 0, 0, scripts);
        go.tag = "enemy";
        go.AddComponent<Collider>();
        var data = go.AddComponent<EnemyData>();
        data.hitPoints = data.resetHitPoints = hitPoints;
        if (go.GetComponent<EnemyMove>() == null) go.AddComponent<EnemyMove>();
        return go;
    }

    /// <summary>A stage scene: Sistema, FaseDados with the enemy health bar, the camera's music,
    /// the QuestCounter, the Player ship, and the pool and capsule prefabs.</summary>
    static DadosSys Stage(string level, params Type[] hud)
    {
        // GUIenemyHealth always comes first among FaseDados's scripts, ahead of any passed HUD
        // type such as GUIradiation. The QuestCounter's objective of 2 is what stage 5 shows as
        // "Quest: 1 / 2". The ship sits at (0, 5, 10) with the Player tag that Fly looks up.
        DadosSys sys = World.Sistema();
        World.FaseDados(level, new[] { typeof(GUIenemyHealth) }.Concat(hud).ToArray());
        GameObject.Find("Cenario/Main Camera").AddComponent<AudioSource>();
        var quest = Obj("QuestCounter", null, 0, 0, 0, typeof(QuestCounter)).GetComponent<QuestCounter>();
        quest.questObjective = 2;
        quest.dropDelay = 1;
        Obj("PlayerShip", null, 0, 5, 10, typeof(PlayerCollisions)).tag = "Player";
        World.Prefab("_Enemies/PoolEnemies", typeof(PoolEnemies));
        World.Prefab("_Itens/Capsule");
        return sys;
    }

    /// <summary>The ship flies into (true) or out of (false) the object's trigger.</summary>
    static void Fly(GameObject trigger, bool inside)
    {
        // Sends the message to the player's scripts with the trigger's Collider as the argument;
        // an object without a Collider passes null. Calling it in, out and in again replays a ship
        // leaving and re-entering.
        GameObject.FindWithTag("Player").SendMessage(inside ? "OnTriggerEnter" : "OnTriggerExit", trigger.GetComponent<Collider>());
    }

    /// <summary>
    /// Each button sits 5 units behind its parent's origin. It has a renderer for its texture, a
    /// collider for Fly, and the shared on and off textures.
    /// </summary>
    static GameObject Switch(string name, GameObject parent)
    {
        GameObject button = Obj(name, parent, 0, 0, -5, typeof(StageSwitch), typeof(MeshRenderer), typeof(Collider));
        var s = button.GetComponent<StageSwitch>();
        s.onTex = on;
        s.offTex = off;
        return button;
    }

    /// <summary>A boss's explosion: it clears the stage towards the next one.</summary>
    static string BossExplosion(string next)
    {
        // Creates one prefab per next scene, named BossBlast plus that scene, whose CheckBoss
        // holds the scene name. The returned name goes into EnemyData.explosion; the stage 4 test
        // then waits for Stage5 after the boss dies.
        World.Prefab("_Explosions/BossBlast" + next, typeof(CheckBoss)).GetComponent<CheckBoss>().nextLevelName = next;
        return "BossBlast" + next;
    }

    // ---------------------------------------------------------------- stage 4

    static EnemyFactoryStage4 Stage4(params EnemySpawn4[] list)
    {
        // Both room positions sit 65 below, at z 100 and 0. The stage 4 test finds the room at z
        // 99 to 100 twelve seconds in.
        Obj("RoomPosition1", null, 0, -65, 100);
        Obj("RoomPosition2", null, 0, -65, 0);
        // The room serves as the only barrier prefab, with checkArea off. FirstDoor is at z 5 and
        // SecondDoor at z -5, each pair starting at x -1 and 1. The test treats a door as open
        // once it reaches 3 or beyond.
        GameObject room = Obj("Room", null, 0, 0, 0, typeof(Stage4RoomMove), typeof(IAStage4Room), typeof(EnemyMove));
        room.GetComponent<EnemyMove>().checkArea = false;
        room.GetComponent<Stage4RoomMove>().goAceleration = 20;
        room.GetComponent<Stage4RoomMove>().maxSpeed = 10;
        Obj("FirstDoorL", room, -1, 0, 5); Obj("FirstDoorR", room, 1, 0, 5);
        Obj("SecondDoorL", room, -1, 0, -5); Obj("SecondDoorR", room, 1, 0, -5);
        Switch("Stage4Button", room);
        Hangar.Reg("Room", room);

        GameObject boss = Enemy("Boss4DefenseWall", 100, typeof(AIBossDefenseWall), typeof(RandomNumber));
        boss.GetComponent<EnemyData>().explosion = BossExplosion("Stage5");
        boss.GetComponent<RandomNumber>().minValue = 1;
        boss.GetComponent<RandomNumber>().maxValue = 4;
        var ai = boss.GetComponent<AIBossDefenseWall>();
        // The boss has one laser of range 5, a missile gun at x -5 and a bullet gun at x 5. Their
        // names, Laser, MissileGun and BulletGun, are what the roll theory reads back.
        ai.lasers = new[] { Obj("Laser", boss, 0, 0, 2, typeof(PlayerWeaponLaser), typeof(LineRenderer)).GetComponent<PlayerWeaponLaser>() };
        ai.lasers[0].range = 5;
        ai.missiles = new[] { Gun("Missile", boss, -5) };
        ai.guns = new[] { Gun("Bullet", boss, 5) };
        Hangar.Reg("Boss4DefenseWall", boss);

        var factory = Obj("EnemyFactory4", null, 0, 0, 0, typeof(EnemyFactoryStage4)).GetComponent<EnemyFactoryStage4>();
        factory.bossMusic = bossMusic;
        factory.boss4DefenseWall = boss;
        factory.barriers = new[] { room };
        factory.tunnels = new[] { World.Prefab("Tunnel0"), World.Prefab("Tunnel1") };
        factory.enemyList = list;
        return factory;
    }

    /// <summary>A boss weapon: an EnemyShoot child firing a prefab of that name every half second.</summary>
    static EnemyShoot Gun(string ammo, GameObject boss, float x)
    {
        // The child is named after the ammo plus Gun. So Gun("Bullet", ...) makes BulletGun, which
        // fires the Bullet prefab counted as Bullet(Clone).
        var gun = Obj(ammo + "Gun", boss, x, 0, 2, typeof(EnemyShoot)).GetComponent<EnemyShoot>();
        gun.fireRate = 0.5f;
        gun.ammo = World.Prefab(ammo);
        return gun;
    }

    [Fact]
    public void Stage4RoomComesAndOpensTheSwitchAdvancesTheClockTheTunnelComesAndTheDefenseWallClearsTheStage()
    {
        DadosSys sys = Stage("Stage4");
        EnemyFactoryStage4 factory = Stage4(
            new EnemySpawn4 { interval = 10, enemy = MyEnemies4.Barrier },
            new EnemySpawn4 { interval = 10, enemy = MyEnemies4.Tunnel },
            new EnemySpawn4 { interval = 10, enemy = MyEnemies4.Boss4DefenseWall, coord = new Vector3(0, 5, 100) });
        // Each row waits 10 s, so without the switch the room comes at 10, the tunnel at 20 and
        // the boss at 30.
        Host.Run(12);
        sys.SetFaceNum(750);
        sys.SetTwitNum(750);
        GameObject room = GameObject.Find("Room(Clone)");
        Assert.InRange(room.transform.position.z, 99, 100);
        // After 12 s the front doors must be open to 3 or beyond, while the back ones still sit at
        // -1.
        Assert.True(room.transform.Find("FirstDoorL").localPosition.x <= -3 && room.transform.Find("FirstDoorR").localPosition.x >= 3);
        Assert.Equal(-1, room.transform.Find("SecondDoorL").localPosition.x);

        GameObject button = GameObject.Find("Room(Clone)/Stage4Button");
        // After entering, leaving and entering again at about 12 s of play, the factory clock must
        // read 20 and the button must show the on texture.
        Fly(button, true);
        Fly(button, false);
        Fly(button, true);
        Assert.Equal(20, factory.GetClock());
        Assert.Same(on, button.renderer.material.mainTexture);
        // One second later the back doors must be open and the room below z 95. After 8 s more the
        // tunnel must be out.
        Host.Run(1);
        Assert.True(room.transform.Find("SecondDoorL").localPosition.x <= -3);
        Assert.True(room.transform.position.z < 95);
        Host.Run(8);
        Assert.NotNull(GameObject.Find("Tunnel0(Clone)"));

        // 35 more seconds cover the boss row. By then the QuestCounter must be gone and bullets
        // must come within 9 s. The music must be the shared clip, the boss must have stopped at z
        // 80 after coming from its row's z 100, and no missile may have been fired.
        Host.Run(20 + 15);
        GameObject boss = GameObject.Find("Boss4DefenseWall(Clone)");
        Assert.NotNull(boss);
        Assert.Null(GameObject.Find("QuestCounter"));
        Assert.True(Host.RunUntil(() => Hangar.Count("Bullet(Clone)") > 0, 9));
        Assert.Same(bossMusic, Hangar.Get<AudioSource>("Cenario/Main Camera").clip);
        Assert.Equal(80, boss.transform.position.z);
        Assert.Equal(0, Hangar.Count("Missile(Clone)"));
        Hangar.Hit(boss, 40);
        Host.Step();
        // With 100 given to Enemy, a 40 hit leaves 60: 212 × 60 / 100 = 127.2, checked to two
        // decimals. The next 60 hit finishes the boss.
        Assert.Equal(127.2f, Hangar.Bar(), 2);
        Hangar.Hit(boss, 60);
        Assert.True(Host.RunUntil(() => Host.Texts("Box").Contains("MISSION COMPLETED!"), 3));
        World.RunUntilScene("Stage5", 5);
        Assert.Empty(Host.errors);
    }

    [Theory]
    [InlineData(1, "Laser")]
    [InlineData(2, "MissileGun")]
    [InlineData(3, "BulletGun")]
    [InlineData(4, "")]
    public void TheDefenseWallOpensWithGunsThenTakesTheAttackItRolls(int roll, string firing)
    {
        // Setting min and max to the same value fixes the roll. The boss stops at z 80 here.
        Stage("Stage4");
        EnemyFactoryStage4 factory = Stage4(new EnemySpawn4 { interval = 10, enemy = MyEnemies4.Boss4DefenseWall, coord = new Vector3(0, 5, 80) });
        factory.boss4DefenseWall.GetComponent<RandomNumber>().minValue = roll;
        factory.boss4DefenseWall.GetComponent<RandomNumber>().maxValue = roll;
        // 15.5 s puts play 5.5 s past the boss's 10 s row.
        Host.Run(15.5f);
        GameObject boss = GameObject.Find("Boss4DefenseWall(Clone)");
        // Joins the names of everything firing with commas: active lasers first, then enabled
        // EnemyShoot children. An empty string means nothing fires.
        Func<string> weaponsOn = () => string.Join(",",
            boss.GetComponent<AIBossDefenseWall>().lasers.Where(l => l.actived).Select(l => l.name)
            .Concat(boss.GetComponentsInChildren(typeof(EnemyShoot)).Cast<EnemyShoot>().Where(s => s.enabled).Select(s => s.name)));
        // After 8 s only the bullet gun fires, whatever the roll. After 8 more the rolled attack
        // fires alone: 1 the laser, 2 the missiles, 3 the bullets again, 4 nothing.
        Host.Run(8);
        Assert.Equal("BulletGun", weaponsOn());
        Host.Run(8);
        Assert.Equal(firing, weaponsOn());
        Assert.Empty(Host.errors);
    }

    [Theory]
    [InlineData("ButtonClockWise", -60)]
    [InlineData("ButtonCounterClockWise", 60)]
    public void TheBarrierButtonsTurnThePropeller(string button, float speed)
    {
        Stage("Stage4");
        // The barrier is built straight into the scene, not spawned. The two frames let both
        // switches start before the ship flies into one.
        GameObject barrier = Obj("BarrierH", null, 0, 0, 50);
        Transform propeller = Obj("Helice1", barrier, 0, 0, 0, typeof(RotateInTime)).transform;
        Switch("ButtonCounterClockWise", barrier);
        Switch("ButtonClockWise", barrier);
        Host.Frames(2);
        Fly(GameObject.Find("BarrierH/" + button), true);
        Host.Run(0.5f);
        // After 0.5 s the propeller turns at the button's speed. For -60 the angle is (360 - 30) %
        // 360 = 330, and for 60 it is 30, checked to whole degrees.
        Assert.Equal(speed, propeller.GetComponent<RotateInTime>().rotateY);
        Assert.Equal((360 + speed * 0.5f) % 360, propeller.eulerAngles.y, 0);
        // Only the pressed button is lit.
        Assert.Equal(new[] { "ButtonClockWise", "ButtonCounterClockWise" }.Select(n => n == button ? on : off),
            new[] { "ButtonClockWise", "ButtonCounterClockWise" }.Select(n => GameObject.Find("BarrierH/" + n).renderer.material.mainTexture));
        Assert.Empty(Host.errors);
    }

    // ---------------------------------------------------------------- stage 5

    static readonly string[] battleships = { "BattleshipVGreen", "BattleshipVBlue", "BattleshipVRed", "BattleshipHGreen", "BattleshipHBlue", "BattleshipHRed" };

    static EnemyFactoryStage5 Stage5(params EnemySpawn5[] list)
    {
        // One shot prefab, with a Turn child, serves every ship's laser cannons.
        GameObject shot = Obj("BattleshipShot", null, 0, 0, 0, typeof(Projectile));
        Obj("Turn", shot, 0, 0, 0, typeof(ChangeRotationInTime));
        Hangar.Reg("BattleshipShot", shot);
        GameObject starShot = World.Prefab("StarShot");
        foreach (string name in battleships)
        {
            // All six ships use AIBattleshipGreen with the value 50. Names starting with
            // BattleshipH move horizontally, and only BattleshipHBlue gets a LaserFrontal child.
            GameObject ship = Enemy(name, 50, typeof(AIBattleshipGreen));
            var ai = ship.GetComponent<AIBattleshipGreen>();
            ai.horizontalMove = name.StartsWith("BattleshipH");
            ai.laserShoot = shot;
            ai.laserCannons = new[] { Obj("Cannon1", ship, -2, 0, 0).transform, Obj("Cannon2", ship, 2, 0, 0).transform };
            ai.starShoot = Obj("Star", ship, 0, 0, 0, typeof(EnemyShoot), typeof(SmoothLookAt)).GetComponent<EnemyShoot>();
            ai.starShoot.ammo = starShot;
            if (name == "BattleshipHBlue") Obj("LaserFrontal", ship, 0, 0, 0);
            Hangar.Reg("_Enemies/" + name, ship);
        }

        // The tower holds the hack button, two laser anchors whose renderers the hack test expects
        // off, and the quest ship with its Propulsion particles. It is registered as Tower, yet
        // the tests find it at the root as Stage5QuestTower.
        GameObject tower = Obj("Tower", null, 0, 0, 0);
        Switch("Stage5Button", tower);
        Obj("LaserAnchor1", tower, -3, 0, 0, typeof(MeshRenderer));
        Obj("LaserAnchor2", tower, 3, 0, 0, typeof(MeshRenderer));
        Obj("Propulsion", Obj("Stage5BattleshipQuest", tower, 0, 0, 5, typeof(Projectile)), 0, 0, 0, typeof(ParticleSystem));
        Hangar.Reg("Tower", tower);

        // The bomb prefab explodes into BombBlast clones through HitAndExplode, and the tests
        // count those clones.
        GameObject bomb = Obj("GuidedMissile", null, 0, 0, 0, typeof(TimeBomb), typeof(HitAndExplode));
        bomb.GetComponent<HitAndExplode>().explosionPrefab = World.Prefab("BombBlast").transform;
        Hangar.Reg("GuidedMissile", bomb);
        GameObject boss = Enemy("Boss5ShadowHunter", 100, typeof(AIBossShadowHunter), typeof(RandomNumber));
        boss.GetComponent<EnemyData>().explosion = BossExplosion("Stage6");
        boss.GetComponent<RandomNumber>().minValue = 1;
        boss.GetComponent<RandomNumber>().maxValue = 4;
        var hunter = boss.GetComponent<AIBossShadowHunter>();
        // Chained assignments make the bomb both the shot and the guided missile, and one
        // Boss5Shot prefab all three colors. There are four side launchers from x -6 to 6 and two
        // mid ones at -1 and 1.
        hunter.enemyShot = hunter.enemyGuidedM = bomb;
        hunter.boss5ShotGreen = hunter.boss5ShotRed = hunter.boss5ShotBlue = World.Prefab("Boss5Shot");
        hunter.sideLaunchers = new[] { -6, -2, 2, 6 }.Select(x => Obj("Side", boss, x, 0, 0).transform).ToArray();
        hunter.midLaunchers = new[] { -1, 1 }.Select(x => Obj("Mid", boss, x, 0, 0).transform).ToArray();
        Hangar.Reg("Boss5ShadowHunter", boss);

        var factory = Obj("EnemyFactory5", null, 0, 0, 0, typeof(EnemyFactoryStage5)).GetComponent<EnemyFactoryStage5>();
        factory.bossMusic = bossMusic;
        factory.boss5ShadowHunter = boss;
        // The tower fills all four barrier slots.
        factory.barriers = new[] { tower, tower, tower, tower };
        factory.enemyList = list;
        return factory;
    }

    static float Hacking()
    {
        // Finds the single Box text starting with "HACKING ... " and parses its third
        // space-separated token with the invariant culture. For example, "HACKING ... 49.5" yields
        // 49.5. Single throws when there are no such texts or several.
        return float.Parse(Host.Texts("Box").Single(t => t.StartsWith("HACKING ... ")).Split(' ')[2], CultureInfo.InvariantCulture);
    }

    [Fact]
    public void Stage5BattleshipsComeAtTheirPlacesAndFireTheHackLaunchesTheQuestShipAndTheShadowHunterDropsTimeBombs()
    {
        Stage("Stage5");
        // Ship i spawns as (MyEnemies5)i, so the battleships order must follow the enum. The first
        // comes at 1 s and the rest every 0.5 s, so all six are out by 3.5 s, the barrier comes at
        // 4 and the boss at 20.
        var list = battleships.Select((b, i) => new EnemySpawn5 { interval = i == 0 ? 1 : 0.5f, enemy = (MyEnemies5)i }).ToList();
        list.Add(new EnemySpawn5 { interval = 0.5f, enemy = MyEnemies5.Barrier, coord = new Vector3(-1, 0, 0) });
        list.Add(new EnemySpawn5 { interval = 16, enemy = MyEnemies5.Boss5ShadowHunter, coord = new Vector3(0, 5, 100) });
        Stage5(list.ToArray());
        Host.Run(4.5f);
        // Expected x and z for each ship, in battleships order; all of them sit at y 5.
        float[,] places = { { -16, 94 }, { 18, 94 }, { 18, 94 }, { 33, 80 }, { -34, 82.5f }, { -33, 80 } };
        for (int i = 0; i < battleships.Length; i++)
        {
            GameObject ship = GameObject.Find(battleships[i] + "(Clone)");
            Assert.Equal(new Vector3(places[i, 0], 5, places[i, 1]), ship.transform.position);
            // The side ships face the arena: +90 on the left, 270 on the right.
            if (i >= 3) Assert.Equal(places[i, 0] < 0 ? 90 : 270, ship.transform.eulerAngles.y, 1);
            Assert.True(((EnemyShoot)ship.GetComponentInChildren(typeof(EnemyShoot))).enabled);
        }

        GameObject button = GameObject.Find("/Stage5QuestTower/Stage5Button");
        // The barrier row passes (-1, 0, 0), yet the tower is expected at (-8, -6, 119).
        Assert.Equal(new Vector3(-8, -6, 119), button.transform.parent.position);
        Fly(button, true);
        Host.Run(1.5f);
        // The hack is near half at 1.5 s, about 33 per second, and 1.6 s later it is done. The
        // quest then reads 1 of 2, the anchors go dark, and the quest ship moves at velocity -3,
        // then -7 a second later.
        Assert.InRange(Hacking(), 49, 51);
        Host.Run(1.6f);
        Assert.Contains("Quest: 1 / 2", Host.Texts("Box"));
        Assert.Same(on, button.renderer.material.mainTexture);
        Assert.False(Hangar.Get<MeshRenderer>("/Stage5QuestTower/LaserAnchor1").enabled);
        Assert.False(Hangar.Get<MeshRenderer>("/Stage5QuestTower/LaserAnchor2").enabled);
        Assert.Equal(-3, Hangar.Get<Projectile>("/Stage5QuestTower/Stage5BattleshipQuest").velocity);
        Host.Run(1);
        Assert.Equal(-7, Hangar.Get<Projectile>("/Stage5QuestTower/Stage5BattleshipQuest").velocity);
        Fly(button, false);
        Host.Run(1.5f);
        // After the ship leaves, 1.5 s of firing must yield twelve BattleshipShot clones.
        Assert.Equal(12, Hangar.Count("BattleshipShot(Clone)"));

        // Play is at about 10.1 s, so the boss's 20 s row must come within the 11 s allowed.
        Assert.True(Host.RunUntil(() => GameObject.Find("Boss5ShadowHunter(Clone)") != null, 11));
        Assert.Null(GameObject.Find("QuestCounter"));
        // Nine seconds after that, two bombs must be out, and four blasts must follow within 4 s.
        // One step later no bomb may remain, the bar must still be a full 212, and the tower must
        // be gone.
        Host.Run(9);
        Assert.Equal(2, Hangar.Count("GuidedMissile(Clone)"));
        Assert.True(Host.RunUntil(() => Hangar.Count("BombBlast(Clone)") == 4, 4));
        Host.Step();
        Assert.Equal(0, Hangar.Count("GuidedMissile(Clone)"));
        Assert.Equal(212, Hangar.Bar());
        Assert.Null(GameObject.Find("/Stage5QuestTower"));
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void TheShadowHuntersNextAttackFollowsItsBombRoundsNotASecondRoundOfThem()
    {
        Stage("Stage5");
        // A 0.03 s step, set before the boss comes at 0.1 s.
        Host.step = 0.03f;
        Stage5(new EnemySpawn5 { interval = 0.1f, enemy = MyEnemies5.Boss5ShadowHunter, coord = new Vector3(0, 5, 100) });
        Assert.True(Host.RunUntil(() => GameObject.Find("Boss5ShadowHunter(Clone)") != null, 1));
        Host.Step();
        GameObject boss = GameObject.Find("Boss5ShadowHunter(Clone)");
        boss.GetComponent<RandomNumber>().minValue = 2;
        boss.GetComponent<RandomNumber>().maxValue = 3;
        // attackType is private, so reflection sets it to 1 while the roll is narrowed to 2 to 3.
        // Any repeat of the bomb rounds would push the blast count past 16.
        typeof(AIBossShadowHunter).GetField("attackType", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(boss.GetComponent<AIBossShadowHunter>(), 1);
        Assert.True(Host.RunUntil(() => Hangar.Count("BombBlast(Clone)") > 0, 9));
        Host.Run(8.2f);
        // Four rounds of four bombs in the 8 s, then attack 2's shots.
        Assert.Equal(16, Hangar.Count("BombBlast(Clone)"));
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void TheHackDrainsWhileTheShipIsOutsideAndResumesFromWhatIsLeft()
    {
        Stage("Stage5");
        // With only a barrier row, the tower comes at 0.1 s and no ships appear.
        Stage5(new EnemySpawn5 { interval = 0.1f, enemy = MyEnemies5.Barrier });
        Host.Run(0.5f);
        GameObject button = GameObject.Find("/Stage5QuestTower/Stage5Button");
        Fly(button, true);
        // 1.5 s inside gives about 50, as in the stage 5 test. After 1 s outside the hacking text
        // is gone. On return it reads 17 to 18, so about 32 drained in that second.
        Host.Run(1.5f);
        Fly(button, false);
        Host.Run(1);
        Assert.DoesNotContain(Host.Texts("Box"), t => t.StartsWith("HACKING"));
        Fly(button, true);
        Host.Step();
        Assert.InRange(Hacking(), 17, 18);
        // From about 17.5, at roughly 33 per second, the hack reaches 100 in about 2.5 s. At 2.4 s
        // the quest is still 0 / 2 and the quest ship unmoved; 0.2 s later it reads 1 / 2.
        Host.Run(2.4f);
        Assert.Contains("Quest: 0 / 2", Host.Texts("Box"));
        Assert.Equal(0, Hangar.Get<Projectile>("/Stage5QuestTower/Stage5BattleshipQuest").velocity);
        Host.Run(0.2f);
        Assert.Contains("Quest: 1 / 2", Host.Texts("Box"));
        Assert.Empty(Host.errors);
    }

    // ---------------------------------------------------------------- stage 6

    static EnemyFactoryStage6 Stage6(params EnemySpawn6[] list)
    {
        // The three rock kinds share the value 10, height 5, speed 10, outRange 300 and zspeed
        // -10. Only RockRad gets the two extra children.
        foreach (string name in new[] { "RockSoft", "RockHard", "RockRad" })
        {
            GameObject rock = Enemy(name, 10, typeof(IAAsteroid));
            var ia = rock.GetComponent<IAAsteroid>();
            ia.height = 5;
            ia.speed = 10;
            ia.outRange = 300;
            rock.GetComponent<EnemyMove>().zspeed = -10;
            // Two parts besides its own transform: GUIradiation counts a radioactive rock by them.
            if (name == "RockRad") { Obj("Glow", rock, 0, 0, 0); Obj("Dust", rock, 0, 0, 0); }
            Hangar.Reg("_Enemies/" + name, rock);
        }
        // The drill fires pooled RockHard rocks, one per second.
        GameObject drill = Enemy("AsteroidDrill", 30, typeof(PoolRockLauncher));
        drill.GetComponent<PoolRockLauncher>().resourceName = "RockHard";
        drill.GetComponent<PoolRockLauncher>().fireRate = 1;
        Hangar.Reg("_Enemies/AsteroidDrill", drill);

        // The boss moves at zspeed -10 and xspeed 3, rolls 1 to 5, and has three shoot points at z
        // -2, at x -3, 0 and 3.
        GameObject boss = Enemy("Boss6AsteroidDrill", 100, typeof(AIBossAsteroidDrill), typeof(RandomNumber));
        boss.GetComponent<EnemyMove>().zspeed = -10;
        boss.GetComponent<EnemyMove>().xspeed = 3;
        boss.GetComponent<RandomNumber>().minValue = 1;
        boss.GetComponent<RandomNumber>().maxValue = 5;
        Obj("ShootPointLeft", boss, -3, 0, -2);
        Obj("ShootPointMid", boss, 0, 0, -2);
        Obj("ShootPointRight", boss, 3, 0, -2);
        Hangar.Reg("Boss6AsteroidDrill", boss);
        // Root scene objects. Once the boss is out, the test expects particleSnow gone and
        // particleStone kept.
        Obj("particleSnow", null, 0, 0, 0);
        Obj("particleStone", null, 0, 0, 0);

        var factory = Obj("EnemyFactory6", null, 0, 0, 0, typeof(EnemyFactoryStage6)).GetComponent<EnemyFactoryStage6>();
        factory.bossMusic = bossMusic;
        factory.boss6AsteroidDrill = boss;
        factory.barriers = new[] { World.Prefab("Wall6") };
        factory.enemyList = list;
        return factory;
    }

    [Fact]
    public void Stage6DrillsThrowRocksRadioactiveRocksRaiseRadiationAndTheAsteroidDrillBossThrowsPooledRocks()
    {
        Stage("Stage6", typeof(GUIradiation));
        // The rows come at 1, 2, 3 and 4 s, and the boss at 20.
        Stage6(
            new EnemySpawn6 { interval = 1, enemy = MyEnemies6.AsteroidDrill, coord = new Vector3(0, 5, 70) },
            new EnemySpawn6 { interval = 1, enemy = MyEnemies6.RockHard, coord = new Vector3(5, 3, 90) },
            new EnemySpawn6 { interval = 1, enemy = MyEnemies6.RockRad, coord = new Vector3(0, 3, 90) },
            new EnemySpawn6 { interval = 1, enemy = MyEnemies6.Barrier },
            new EnemySpawn6 { interval = 16, enemy = MyEnemies6.Boss6AsteroidDrill });
        Host.Run(3.5f);
        var drills = Host.SceneObjects().Where(go => go.name == "AsteroidDrill(Clone)" && go.activeInHierarchy).Select(go => go.transform.position).ToList();
        // The single drill row at x 0 must yield two active drills, at x -10 and 10, compared
        // after sorting by x.
        Assert.Equal(new[] { new Vector3(-10, 5, 70), new Vector3(10, 5, 70) }, drills.OrderBy(p => p.x));
        // A thrown rock is told apart from the spawned one by its zspeed of -20, twice the
        // prefab's -10, and it must carry a ChargeCrystal drop. First throws if no rock has been
        // thrown yet.
        EnemyMove thrown = Host.SceneObjects().Where(go => go.name == "RockHard(Clone)" && go.activeInHierarchy)
            .Select(go => go.GetComponent<EnemyMove>()).First(m => m.zspeed == -20);
        Assert.StartsWith("ChargeCrystal", thrown.GetComponent<EnemyData>().drop);
        Assert.True(Hangar.Count("RockHard(Clone)") >= 4);
        // The radioactive rock spawned at y 3 must sit at y 5, its IAAsteroid height.
        Assert.Equal(5, GameObject.Find("RockRad(Clone)").transform.position.y);

        var radiation = GameObject.Find("FaseDados").GetComponent<GUIradiation>();
        Host.Run(2.5f);
        // 2.5 s later the radiation must be 2 to 3.5, and a Box must be drawn at 95% of the screen
        // width with positive height.
        Assert.InRange(radiation.radiation, 2, 3.5f);
        Assert.Contains(Host.drawn, d => d.kind == "Box" && d.rect.xMin == Screen.width * 0.95f && d.rect.yMax > d.rect.yMin);
        // At 19 s the radioactive rock must be gone, the radiation back at 0, and the Wall6
        // barrier out.
        Host.Run(13);
        Assert.Null(GameObject.Find("RockRad(Clone)"));
        Assert.Equal(0, radiation.radiation);
        Assert.NotNull(GameObject.Find("Wall6(Clone)"));

        // The boss from the 20 s row has 2 s to show. Six seconds later it must stand between z
        // 54.5 and 55, within x ±10.1, with RockSoft rocks out and a full bar.
        Assert.True(Host.RunUntil(() => GameObject.Find("Boss6AsteroidDrill(Clone)") != null, 2));
        Host.Run(6);
        Assert.Null(GameObject.Find("particleSnow"));
        Assert.NotNull(GameObject.Find("particleStone"));
        Transform boss = GameObject.Find("Boss6AsteroidDrill(Clone)").transform;
        Assert.InRange(boss.position.z, 54.5f, 55);
        Assert.InRange(boss.position.x, -10.1f, 10.1f);
        Assert.True(Hangar.Count("RockSoft(Clone)") > 0);
        Assert.Equal(212, Hangar.Bar());
        Assert.Empty(Host.errors);
    }
}
