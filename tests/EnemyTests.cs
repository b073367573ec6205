// Enemies, pools and effects, and AIBossDread. Hangar builds the
// host setups of the stages: the scene objects the enemy scripts look up and the prefabs they load.
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Builds the stage scenes, prefabs and scene registrations the enemy tests need, and wraps the
/// frame-stepping and lookup calls their assertions read back.
/// </summary>
public static class Hangar
{
    /// <summary>A stage scene: Sistema, FaseDados with GUIenemyHealth, the camera with its music,
    /// QuestCounter, _Pool, a Player ship, and the pool, drop, explosion and shot prefabs.</summary>
    public static DadosSys Stage(string level, string nextLevel)
    {
        DadosSys sys = World.Sistema();
        World.FaseDados(level, typeof(GUIenemyHealth));
        GameObject.Find("Main Camera").AddComponent<AudioSource>();
        var quest = new GameObject("QuestCounter").AddComponent<QuestCounter>();
        // An objective of 1 means one kill completes the quest. With the 0.5 s drop delay, the
        // first test expects two Capsule clones once Run(0.6f) has passed the kill.
        quest.questObjective = 1;
        quest.dropDelay = 0.5f;
        new GameObject("_Pool");
        var player = new GameObject("Player");
        player.tag = "Player";
        // The player stands at y 4, the same height every enemy in these tests is spawned at.
        player.transform.position = new Vector3(0, 4, 10);
        World.Prefab("_Enemies/PoolEnemies", typeof(PoolEnemies));
        // Each drop name gets a prefab holding only a Collider, so the drops these tests name
        // (PowerRed, Capsule) can be instantiated.
        foreach (string drop in new[] { "PowerRed", "PowerGreen", "PowerBlue", "ChargeCrystal", "ChargeCrystal R", "ChargeCrystal B", "ChargeCrystal3", "Capsule" })
            World.Prefab("_Itens/" + drop, typeof(Collider));
        World.Prefab("_Explosions/Explosion", typeof(DestroyTime)).GetComponent<DestroyTime>().tempo = 1;
        // The boss explosion carries the next level's name. The next statement registers that
        // scene with a bare FaseDados, so a load of it has a scene to build.
        World.Prefab("_Explosions/BossExplosion", typeof(CheckBoss)).GetComponent<CheckBoss>().nextLevelName = nextLevel;
        Host.RegisterScene(nextLevel, () => World.FaseDados(nextLevel));
        return sys;
    }

    /// <summary>A finished prefab (children and references set) made an asset.</summary>
    public static GameObject Reg(string path, GameObject go)
    {
        Host.RegisterPrefab(path, go);
        return go;
    }

    /// <summary>
    /// Scripts are added before parenting, and localPosition is set last. The offset is relative to
    /// the parent when one is given and is a world position when parent is null.
    /// </summary>
    public static GameObject Part(GameObject parent, string name, Vector3 local, params Type[] scripts)
    {
        var go = new GameObject(name);
        foreach (Type t in scripts) go.AddComponent(t);
        if (parent) go.transform.parent = parent.transform;
        go.transform.localPosition = local;
        return go;
    }

    /// <summary>A part the player can hit: tagged "enemy", a box, EnemyData with its values.</summary>
    public static GameObject Target(GameObject parent, string name, Vector3 local, int hp, int valor, params Type[] scripts)
    {
        // Collider and EnemyData are appended after the caller's scripts, so every target has
        // both, whatever list it was given.
        GameObject go = Part(parent, name, local, scripts.Concat(new[] { typeof(Collider), typeof(EnemyData) }).ToArray());
        go.tag = "enemy";
        var data = go.GetComponent<EnemyData>();
        // resetHitPoints is given the same value as hitPoints. The first test expects a dead
        // pooled enemy to be back at this value (20) before it is reused.
        data.hitPoints = data.resetHitPoints = hp;
        data.valor = valor;
        data.explosion = "Explosion";
        return go;
    }

    /// <summary>An enemy: a target that moves with EnemyMove, and its scripts.</summary>
    public static GameObject Enemy(string name, int hp, int valor, float zspeed, params Type[] scripts)
    {
        // EnemyMove is appended ahead of Target's own two types. The first test expects zspeed -10
        // to carry a drone from z 60 to between 48 and 50 in 1.1 s.
        GameObject go = Target(null, name, Vector3.zero, hp, valor, scripts.Concat(new[] { typeof(EnemyMove) }).ToArray());
        go.GetComponent<EnemyMove>().zspeed = zspeed;
        return go;
    }

    /// <summary>A shot prefab: it flies forward, hurts what it is aimed at, and goes after 5 s.</summary>
    public static GameObject Shot(string name)
    {
        // The shot is tagged enemyShot and its ShotHit targets "Player", the mirror of Hit, which
        // builds a playerShot aimed at "enemy".
        GameObject go = Part(null, name, Vector3.zero, typeof(Projectile), typeof(ShotHit), typeof(DestroyTime));
        go.tag = "enemyShot";
        go.GetComponent<Projectile>().velocity = 40;
        go.GetComponent<ShotHit>().myTargetTag = "Player";
        go.GetComponent<DestroyTime>().tempo = 5;
        return Reg("_Shots/" + name, go);
    }

    /// <summary>
    /// The gun sits at its parent's origin. With fireRate 0.5, the first test expects two EnemyShot
    /// clones after 1.1 s.
    /// </summary>
    public static EnemyShoot Gun(GameObject parent, string name, GameObject ammo, float fireRate)
    {
        var gun = Part(parent, name, Vector3.zero, typeof(EnemyShoot)).GetComponent<EnemyShoot>();
        gun.ammo = ammo;
        gun.fireRate = fireRate;
        return gun;
    }

    public static PlayerWeaponLaser Laser(GameObject parent, string name)
    {
        return Part(parent, name, Vector3.zero, typeof(LineRenderer), typeof(PlayerWeaponLaser)).GetComponent<PlayerWeaponLaser>();
    }

    /// <summary>Unity's trigger contact of a player shot with the enemy's box.</summary>
    public static void Hit(GameObject enemy, int power)
    {
        // The trigger contact is delivered synchronously with SendMessage instead of waiting for
        // physics. The enemy must have a Collider, as Target gives it, and the theory test reads
        // the hit points right after this returns.
        var shot = new GameObject("PlayerShot");
        shot.tag = "playerShot";
        var hit = shot.AddComponent<ShotHit>();
        hit.power = power;
        hit.myTargetTag = "enemy";
        shot.SendMessage("OnTriggerEnter", enemy.GetComponent<Collider>());
        // The temporary shot is destroyed after the message so that no playerShot objects pile up
        // in the scene.
        Object.Destroy(shot);
    }

    /// <summary>
    /// GameObject.Find returns null for a path that doesn't exist, so a wrong path fails here with
    /// a NullReferenceException.
    /// </summary>
    public static T Get<T>(string path) where T : Component { return GameObject.Find(path).GetComponent<T>(); }

    public static int Count(string name)
    {
        // Only active objects with exactly this name are counted, so enemies parked inactive in a
        // pool are left out. Instantiated copies carry the "(Clone)" suffix the assertions use.
        return Host.SceneObjects().Count(go => go.activeInHierarchy && go.name == name);
    }

    public static GameObject Find(string name)
    {
        // The y < 100 filter skips anything at the height where Pool places its pool object (y
        // 400).
        return Host.SceneObjects().FirstOrDefault(go => go.activeInHierarchy && go.name == name && go.transform.position.y < 100);
    }

    public static PoolEnemies Pool(string enemy, int size)
    {
        // The pool is instantiated far above the play area. Its prefab name and size are set right
        // after Instantiate. The three frames then let it fill, and the first test expects it to
        // be named PoolDrone with no active Drone clones at this point.
        var pool = ((GameObject)Object.Instantiate(Resources.Load("_Enemies/PoolEnemies"), new Vector3(0, 400, 0), Quaternion.identity)).GetComponent<PoolEnemies>();
        pool.enemyPrefabName = enemy;
        pool.poolSize = size;
        Host.Frames(3);
        return pool;
    }

    /// <summary>The width of the boss's health bar drawn in the last frame, -1 if none.</summary>
    public static float Bar()
    {
        // This reads only the first GUIenemyHealth record of the last frame. A width of 212 is
        // what the Dread test expects at full health.
        GuiRecord bar = Host.drawn.FirstOrDefault(d => d.owner is GUIenemyHealth);
        return bar == null ? -1 : bar.rect.xMax - bar.rect.xMin;
    }
}

public class EnemyTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so every test starts from World.Reset.
    /// </summary>
    public EnemyTests() { World.Reset(); }

    [Fact]
    public void APooledEnemyMovesShootsTakesHitsScoresOnceDropsExplodesAndGoesBackToThePool()
    {
        DadosSys sys = Hangar.Stage("Stage1", "Stage2");
        // The drone has 20 hit points, is worth 100 points and moves toward the player at 10 per
        // second.
        GameObject drone = Hangar.Enemy("Drone", 20, 100, -10, typeof(EnemyColor));
        drone.AddComponent<MeshRenderer>().materials = new[] { new Material(), new Material() };
        drone.GetComponent<EnemyColor>().cor = new[] { Color.white, Color.gray, Color.blue, Color.red, Color.yellow };
        Hangar.Gun(drone, "Gun", Hangar.Shot("EnemyShot"), 0.5f);
        Hangar.Reg("_Enemies/Drone", drone);
        PoolEnemies pool = Hangar.Pool("Drone", 2);
        Assert.Equal("PoolDrone", pool.name);
        Assert.Equal(0, Hangar.Count("Drone(Clone)"));

        GameObject enemy = pool.MakeEnemy(new Vector3(0, 4, 60), Quaternion.identity);
        // The pooled enemy is handed the QuestCounter directly, so its kill counts toward the
        // quest objective of 1.
        enemy.GetComponent<EnemyData>().questCounter = GameObject.Find("QuestCounter").GetComponent<QuestCounter>();
        // In 1.1 s at -10 the enemy goes from z 60 to about z 49, and its 0.5 s gun fires twice.
        Host.Run(1.1f);
        Assert.InRange(enemy.transform.position.z, 48, 50);
        Assert.Equal(2, Hangar.Count("EnemyShot(Clone)"));
        // The drop is set before the killing hit, so the kill leaves a PowerRed.
        enemy.GetComponent<EnemyData>().drop = "PowerRed";
        // The first 10-point hit leaves 10 of 20 hit points, and one step later the second
        // material is expected to be red.
        Hangar.Hit(enemy, 10);
        Host.Step();
        Assert.Equal(Color.red, enemy.renderer.materials[1].color);
        // The first of these hits takes the enemy from 10 to 0. The second lands after death, and
        // the score must still rise by only 100.
        Hangar.Hit(enemy, 10);
        Hangar.Hit(enemy, 10);
        Host.Frames(3);
        Assert.Equal(100, sys.GetPontos());
        Assert.NotNull(Hangar.Find("PowerRed"));
        Assert.Equal(1, Hangar.Count("Explosion(Clone)"));
        Assert.False(enemy.active);
        // The dead enemy is inactive with its hit points reset to 20, ready for reuse.
        Assert.Equal(20, enemy.GetComponent<EnemyData>().GetHitPoints());
        // The quest completed by the kill drops its two capsules once the 0.5 s delay has passed.
        Host.Run(0.6f);
        Assert.Equal(2, Hangar.Count("Capsule(Clone)"));

        // MakeEnemy hands back the same inactive object. One 20-point hit kills it again, taking
        // the score from 100 to 200.
        Assert.Same(enemy, pool.MakeEnemy(new Vector3(0, 4, 60), Quaternion.identity));
        Host.Frames(2);
        Hangar.Hit(enemy, 20);
        Host.Frames(3);
        Assert.Equal(200, sys.GetPontos());
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void APoolReusesItsInactiveEnemiesAndGrowsWhenAllAreOut()
    {
        Hangar.Stage("Stage1", "Stage2");
        // With zspeed 0 the drones stay where they are placed.
        Hangar.Reg("_Enemies/Drone", Hangar.Enemy("Drone", 20, 100, 0));
        PoolEnemies pool = Hangar.Pool("Drone", 2);
        GameObject a = pool.MakeEnemy(new Vector3(0, 4, 60), Quaternion.identity);
        GameObject b = pool.MakeEnemy(new Vector3(5, 4, 60), Quaternion.identity);
        GameObject c = pool.MakeEnemy(new Vector3(10, 4, 60), Quaternion.identity);
        Host.Frames(2);
        // Three MakeEnemy calls on a pool of two grow its list to three, and the extra enemy is
        // also parented under the pool.
        Assert.Equal(3, pool.enemies.Count);
        Assert.NotSame(a, b);
        Assert.Same(pool.transform, c.transform.parent);
        Hangar.Hit(b, 20);
        Host.Frames(3);
        // After b dies, the next MakeEnemy reuses b and moves it to the new position, and the list
        // stays at three.
        Assert.Same(b, pool.MakeEnemy(new Vector3(0, 4, 70), Quaternion.identity));
        Host.Frames(2);
        Assert.Equal(new Vector3(0, 4, 70), b.transform.position);
        Assert.Equal(3, pool.enemies.Count);
    }

    [Theory]
    [InlineData(true, 50, 10)]
    [InlineData(true, 15, 20)]
    [InlineData(true, 91, 20)]
    [InlineData(false, 15, 10)]
    public void EnemyDataTakesHitsOnlyInsideTheAreaWhenItsMoveChecksIt(bool checkArea, float z, int hitPoints)
    {
        Hangar.Stage("Stage1", "Stage2");
        GameObject enemy = Hangar.Enemy("Drone", 20, 100, 0);
        enemy.GetComponent<EnemyMove>().checkArea = checkArea;
        enemy.transform.position = new Vector3(0, 4, z);
        // One step runs EnemyMove at the new position before the hit is delivered.
        Host.Step();
        Hangar.Hit(enemy, 10);
        Assert.Equal(hitPoints, enemy.GetComponent<EnemyData>().GetHitPoints());
    }

    [Fact]
    public void ScaleInTimeGrowsFromItsInitialScaleWhateverTheEditorScale()
    {
        var ring = new GameObject("Ring");
        // The editor scale of 5 must be ignored. After 0.5 s at speed 1, the scale is expected
        // halfway from 1 to 2, about 1.5.
        ring.transform.localScale = new Vector3(5, 5, 5);
        ScaleInTime scale = ring.AddComponent<ScaleInTime>();
        scale.initialScale = new Vector3(1, 1, 1);
        scale.finalScale = new Vector3(2, 2, 2);
        scale.speed = 1;
        Host.Run(0.5f);
        Assert.InRange(ring.transform.localScale.x, 1.4f, 1.6f);
    }

    [Fact]
    public void GUImatrixSizeScalesTheEightHundredByFourEightyLayoutToTheScreen()
    {
        new GameObject("Screen").AddComponent<GUImatrixSize>();
        new GameObject("QuestCounter").AddComponent<QuestCounter>();
        Host.Step();
        Rect box = Host.drawn.Single(d => d.owner is QuestCounter).rect;
        // The box is laid out at x = width - 125 in the 800 by 480 layout and scaled by width /
        // 800. On an 800-wide screen, for example, xMin is 675.
        Assert.Equal((Screen.width - 125) * Screen.width / 800f, box.xMin, 1);
        Assert.Equal(Screen.height * 0.04f * Screen.height / 480f, box.yMin, 1);
    }

    [Fact]
    public void DreadFiresCannonsThenLasersThenMissilesAsItsHitPointsFall()
    {
        Hangar.Stage("Stage1", "Stage2");
        // The Dread has 1500 hit points. Hits of 700 and then 400 leave 800 and 400, and each drop
        // moves it to its next weapon.
        GameObject dread = Hangar.Enemy("BossDread", 1500, 9000, -5, typeof(AIBossDread));
        var ai = dread.GetComponent<AIBossDread>();
        ai.enemyShot = Hangar.Shot("Shot");
        ai.enemyMissile = Hangar.Shot("Missile");
        ai.cannons = new[] { Hangar.Part(dread, "C1", Vector3.left).transform, Hangar.Part(dread, "C2", Vector3.right).transform };
        ai.missiles = new[] { Hangar.Part(dread, "M1", Vector3.forward).transform };
        PlayerWeaponLaser left = Hangar.Laser(dread, "LaserL"), right = Hangar.Laser(dread, "LaserR");
        ai.laserCannonL = left.gameObject;
        ai.laserCannonR = right.gameObject;
        dread.transform.position = new Vector3(0, 4, 75);
        Host.Run(0.1f);
        // At full health the bar is expected to be 212 wide.
        Assert.Equal(212, Hangar.Bar());

        // The first pair of cannon shots must appear within 4.1 s. Two more seconds bring the
        // count to 10, with both lasers still off.
        Assert.True(Host.RunUntil(() => Hangar.Count("Shot(Clone)") == 2, 4.1f));
        Host.Run(2);
        Assert.Equal(10, Hangar.Count("Shot(Clone)"));
        Assert.False(left.actived || right.actived);

        Hangar.Hit(dread, 700);
        // At 800 hit points both lasers must switch on within 4.1 s, switch off again within 2.1
        // s, and no missile is fired in this phase.
        Assert.True(Host.RunUntil(() => left.actived && right.actived, 4.1f));
        Host.Run(2.1f);
        Assert.False(left.actived || right.actived);
        Assert.Equal(0, Hangar.Count("Missile(Clone)"));

        Hangar.Hit(dread, 400);
        Host.Step();
        // At 400 of 1500 hit points the bar shrinks to 212 * 400 / 1500, about 56.53.
        Assert.Equal(212f * 400 / 1500, Hangar.Bar(), 3);
        // In the last phase a first missile must appear within 8.1 s and a second within the
        // following second, while the left laser stays off.
        Assert.True(Host.RunUntil(() => Hangar.Count("Missile(Clone)") == 1, 8.1f));
        Host.Run(1);
        Assert.Equal(2, Hangar.Count("Missile(Clone)"));
        Assert.False(left.actived);
        Assert.Empty(Host.errors);
    }
}
