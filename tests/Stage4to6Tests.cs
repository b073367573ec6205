// Jobs 20 to 22: stages 4 to 6 (rooms and switches, battleships and the hack, asteroids and
// radiation) and their bosses (DefenseWall, ShadowHunter, AsteroidDrill).
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class Stage4to6Tests
{
    static readonly Texture2D on = new Texture2D(), off = new Texture2D();
    static readonly AudioClip bossMusic = new AudioClip();

    public Stage4to6Tests() { World.Reset(); }

    // ---------------------------------------------------------------- host setup

    /// <summary>A scene object (or a prefab part) with the scripts, at a local position.</summary>
    static GameObject Obj(string name, GameObject parent, float x, float y, float z, params Type[] scripts)
    {
        var go = new GameObject(name);
        foreach (Type t in scripts) go.AddComponent(t);
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static GameObject Asset(string path, GameObject go) { Host.RegisterPrefab(path, go); return go; }

    /// <summary>An enemy prefab's root (tag enemy, EnemyData with its hit points, EnemyMove), unregistered.</summary>
    static GameObject Enemy(string name, int hitPoints, params Type[] scripts)
    {
        GameObject go = Obj(name, null, 0, 0, 0, scripts);
        go.tag = "enemy";
        go.AddComponent<Collider>();
        var data = go.AddComponent<EnemyData>();
        data.hitPoints = data.resetHitPoints = hitPoints;
        if (go.GetComponent<EnemyMove>() == null) go.AddComponent<EnemyMove>();
        return go;
    }

    static T Get<T>(string path) where T : Component { return GameObject.Find(path).GetComponent<T>(); }

    static int Count(string name) { return Host.SceneObjects().Count(go => go.name == name && go.activeInHierarchy); }

    /// <summary>A stage scene: Sistema, FaseDados with the enemy health bar, the camera's music,
    /// the QuestCounter, the Player ship, and the pools' and explosions' prefabs.</summary>
    static DadosSys Stage(string level, params Type[] hud)
    {
        DadosSys sys = World.Sistema();
        World.FaseDados(level, new[] { typeof(GUIenemyHealth) }.Concat(hud).ToArray());
        GameObject.Find("Cenario/Main Camera").AddComponent<AudioSource>();
        var quest = Obj("QuestCounter", null, 0, 0, 0, typeof(QuestCounter)).GetComponent<QuestCounter>();
        quest.questObjective = 2;
        quest.dropDelay = 1;
        Obj("PlayerShip", null, 0, 5, 10, typeof(PlayerCollisions)).tag = "Player";
        World.Prefab("_Enemies/PoolEnemies", typeof(PoolEnemies));
        World.Prefab("_Itens/Capsule");
        World.Prefab("_Explosions/Blast");
        return sys;
    }

    /// <summary>The ship flies into (true) or out of (false) the object's trigger.</summary>
    static void Fly(GameObject trigger, bool inside)
    {
        GameObject.FindWithTag("Player").SendMessage(inside ? "OnTriggerEnter" : "OnTriggerExit", trigger.GetComponent<Collider>());
    }

    /// <summary>A player shot landing on the enemy.</summary>
    static void Hit(GameObject enemy, int power)
    {
        var shot = new GameObject("Shot");
        shot.tag = "playerShot";
        var hit = shot.AddComponent<ShotHit>();
        hit.power = power;
        hit.myTargetTag = "enemy";
        shot.SendMessage("OnTriggerEnter", enemy.GetComponent<Collider>());
    }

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
        World.Prefab("_Explosions/BossBlast" + next, typeof(CheckBoss)).GetComponent<CheckBoss>().nextLevelName = next;
        return "BossBlast" + next;
    }

    static float EnemyHealthBar()
    {
        Assert.Contains(Host.drawn, d => d.kind == "Box" && d.rect.xMax - d.rect.xMin == 212);
        GuiRecord bar = Host.drawn.First(d => d.kind == "Box" && d.rect.yMin == Screen.height * 0.06f);
        return bar.rect.xMax - bar.rect.xMin;
    }

    // ---------------------------------------------------------------- stage 4

    static EnemyFactoryStage4 Stage4(params EnemySpawn4[] list)
    {
        Obj("RoomPosition1", null, 0, -65, 100);
        Obj("RoomPosition2", null, 0, -65, 0);
        GameObject room = Obj("Room", null, 0, 0, 0, typeof(Stage4RoomMove), typeof(IAStage4Room), typeof(EnemyMove));
        room.GetComponent<EnemyMove>().checkArea = false;
        room.GetComponent<Stage4RoomMove>().goAceleration = 20;
        room.GetComponent<Stage4RoomMove>().maxSpeed = 10;
        Obj("FirstDoorL", room, -1, 0, 5); Obj("FirstDoorR", room, 1, 0, 5);
        Obj("SecondDoorL", room, -1, 0, -5); Obj("SecondDoorR", room, 1, 0, -5);
        Switch("Stage4Button", room);
        Asset("Room", room);

        GameObject boss = Enemy("Boss4DefenseWall", 100, typeof(AIBossDefenseWall), typeof(RandomNumber));
        boss.GetComponent<EnemyData>().explosion = BossExplosion("Stage5");
        boss.GetComponent<RandomNumber>().minValue = 1;
        boss.GetComponent<RandomNumber>().maxValue = 4;
        var ai = boss.GetComponent<AIBossDefenseWall>();
        ai.lasers = new[] { Obj("Laser", boss, 0, 0, 2, typeof(PlayerWeaponLaser), typeof(LineRenderer)).GetComponent<PlayerWeaponLaser>() };
        ai.lasers[0].range = 5;
        ai.missiles = new[] { Gun("Missile", boss, -5) };
        ai.guns = new[] { Gun("Bullet", boss, 5) };
        Asset("Boss4DefenseWall", boss);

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
        Host.Run(12);
        sys.SetFaceNum(750);
        sys.SetTwitNum(750);
        GameObject room = GameObject.Find("Room(Clone)");
        Assert.InRange(room.transform.position.z, 99, 100);
        Assert.True(room.transform.Find("FirstDoorL").localPosition.x <= -3 && room.transform.Find("FirstDoorR").localPosition.x >= 3);
        Assert.Equal(-1, room.transform.Find("SecondDoorL").localPosition.x);

        GameObject button = GameObject.Find("Room(Clone)/Stage4Button");
        Fly(button, true);
        Fly(button, false);
        Fly(button, true);
        Assert.Equal(20, factory.GetClock());
        Assert.Same(on, button.renderer.material.mainTexture);
        Host.Run(1);
        Assert.True(room.transform.Find("SecondDoorL").localPosition.x <= -3);
        Assert.True(room.transform.position.z < 95);
        Host.Run(8);
        Assert.NotNull(GameObject.Find("Tunnel0(Clone)"));

        Host.Run(20 + 15);
        GameObject boss = GameObject.Find("Boss4DefenseWall(Clone)");
        Assert.NotNull(boss);
        Assert.Null(GameObject.Find("QuestCounter"));
        Assert.True(Host.RunUntil(() => Count("Bullet(Clone)") > 0, 9));
        Assert.Same(bossMusic, Get<AudioSource>("Cenario/Main Camera").clip);
        Assert.Equal(80, boss.transform.position.z);
        Assert.Equal(0, Count("Missile(Clone)"));
        Hit(boss, 40);
        Host.Step();
        Assert.Equal(127.2f, EnemyHealthBar(), 2);
        Hit(boss, 60);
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
        Stage("Stage4");
        EnemyFactoryStage4 factory = Stage4(new EnemySpawn4 { interval = 10, enemy = MyEnemies4.Boss4DefenseWall, coord = new Vector3(0, 5, 80) });
        factory.boss4DefenseWall.GetComponent<RandomNumber>().minValue = roll;
        factory.boss4DefenseWall.GetComponent<RandomNumber>().maxValue = roll;
        Host.Run(15.5f);
        GameObject boss = GameObject.Find("Boss4DefenseWall(Clone)");
        Func<string> weaponsOn = () => string.Join(",",
            boss.GetComponent<AIBossDefenseWall>().lasers.Where(l => l.actived).Select(l => l.name)
            .Concat(boss.GetComponentsInChildren(typeof(EnemyShoot)).Cast<EnemyShoot>().Where(s => s.enabled).Select(s => s.name)));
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
        GameObject barrier = Obj("BarrierH", null, 0, 0, 50);
        Transform propeller = Obj("Helice1", barrier, 0, 0, 0, typeof(RotateInTime)).transform;
        Switch("ButtonClockWise", barrier);
        Switch("ButtonCounterClockWise", barrier);
        Host.Frames(2);
        Fly(GameObject.Find("BarrierH/" + button), true);
        Host.Run(0.5f);
        Assert.Equal(speed, propeller.GetComponent<RotateInTime>().rotateY);
        Assert.Equal((360 + speed * 0.5f) % 360, propeller.eulerAngles.y, 0);
        Assert.Empty(Host.errors);
    }
}
