// Jobs 9, 10, 11: the player's ship (MoveShip, RotateShip, ShipJetFX, PlayerWeaponSystem, ShootShip,
// ChargeEnergy, PlayerWeaponLaser, PlayerMissileControl, PlayerCollisions, ShotHit, ExplosionForce,
// GUIradiation, DadosLevel.GameOver, TesteDificuldadeDAO).
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class PlayerTests
{
    private readonly DadosSys sys;
    private readonly GameObject faseDados;
    private readonly GameObject ship;
    private readonly ShootShip[] guns;

    /// <summary>A stage: Sistema, FaseDados with ChargeEnergy and ShipSounds, and the Player ship with
    /// its jet, five guns (the two inner side guns carry a LaserCanon), as a stage scene holds them.</summary>
    public PlayerTests()
    {
        World.Reset();
        sys = World.Sistema();
        faseDados = World.FaseDados("Stage1", typeof(ShipSounds), typeof(AudioSource));
        faseDados.AddComponent<ChargeEnergy>().chargeRate = 0.05f;
        ((ShipSounds)faseDados.GetComponent(typeof(ShipSounds))).som = new AudioClip[6];
        foreach (string c in new[] { "Green", "Blue", "Red" })
            foreach (string s in new[] { "Shot", "MidShot", "BigShot" })
                World.Prefab("_Projectiles/Weapon" + c + s, typeof(Projectile));
        World.Prefab("_Projectiles/WeaponRedMissile", typeof(Projectile), typeof(PlayerMissileControl));
        World.Prefab("_Explosions/ShipBoom");

        ship = new GameObject("Player");
        ship.tag = "Player";
        ship.AddComponent<Collider>();
        ship.AddComponent<MoveShip>();
        ship.AddComponent<RotateShip>();
        ship.AddComponent<PlayerCollisions>().explosion = "ShipBoom";
        Child(ship, "JetFX", 0, 0, typeof(LineRenderer), typeof(ShipJetFX));
        ((ShipJetFX)ship.GetComponentInChildren(typeof(ShipJetFX))).aniSpeed = 0.05f;
        GameObject weapons = Child(ship, "WeaponSystem", 0, 0, typeof(PlayerWeaponSystem));
        string[] names = { "GunMain", "GunR1", "GunL1", "GunR2", "GunL2" };
        float[] xs = { 0, 2, -2, 4, -4 };
        guns = new ShootShip[5];
        for (int i = 0; i < 5; i++)
        {
            guns[i] = Child(weapons, names[i], xs[i], 1, typeof(ShootShip)).GetComponent<ShootShip>();
            guns[i].coolDown = 0.3f;
            if (i == 1 || i == 2) Child(guns[i].gameObject, "LaserCanon", xs[i], 1, typeof(LineRenderer), typeof(PlayerWeaponLaser));
        }
        ((PlayerWeaponSystem)weapons.GetComponent(typeof(PlayerWeaponSystem))).myWeapons = guns;
    }

    private static GameObject Child(GameObject parent, string name, float x, float z, params Type[] scripts)
    {
        var go = new GameObject(name);
        foreach (Type t in scripts) go.AddComponent(t);
        go.transform.parent = parent.transform;
        go.transform.position = new Vector3(x, 0, z);
        return go;
    }

    private static EnemyData Enemy(float x, float z)
    {
        var go = new GameObject("DarkNeedle");
        go.tag = "enemy";
        go.AddComponent<Collider>().size = new Vector3(2, 2, 2);
        go.AddComponent<Rigidbody>();
        EnemyData enemy = go.AddComponent<EnemyData>();
        enemy.hitPoints = enemy.resetHitPoints = 500;
        go.transform.position = new Vector3(x, 0, z);
        return enemy;
    }

    private static GameObject[] Named(string name) { return Host.SceneObjects().Where(go => go.name == name).ToArray(); }

    private static void Touch(GameObject a, GameObject b)
    {
        a.SendMessage("OnTriggerEnter", b.GetComponent<Collider>());
        b.SendMessage("OnTriggerEnter", a.GetComponent<Collider>());
    }

    private MoveShip Move { get { return (MoveShip)ship.GetComponent(typeof(MoveShip)); } }
    private PlayerCollisions Col { get { return (PlayerCollisions)ship.GetComponent(typeof(PlayerCollisions)); } }
    private ChargeEnergy Charge { get { return (ChargeEnergy)faseDados.GetComponent(typeof(ChargeEnergy)); } }
    private PlayerWeaponLaser Laser(int gun) { return (PlayerWeaponLaser)guns[gun].GetComponentInChildren(typeof(PlayerWeaponLaser)); }

    private void Deploy() { Host.RunUntil(() => Move.GetCanMove(), 2.5f); }

    [Fact]
    public void TheShipDeploysThenFliesBanksAndItsFlameFollows()
    {
        Host.SetAxis("Horizontal", 1);
        Host.SetAxis("Vertical", 1);
        Host.Run(1);
        Assert.False(Move.GetCanMove());
        Assert.Equal(Vector3.zero, ship.transform.position);
        Assert.Equal(0, Charge.GetEnergy());
        Assert.True(Host.RunUntil(() => Move.GetCanMove(), 1.1f));
        Host.Run(1);
        Assert.InRange(ship.transform.position.x, 28, 31);
        Assert.InRange(ship.transform.position.z, 28, 31);
        Assert.InRange(ship.transform.eulerAngles.z, 329, 331);
        var flame = (LineRenderer)ship.transform.Find("JetFX").GetComponent(typeof(LineRenderer));
        Assert.InRange(flame.points[1].z, -7.2f, -6.4f);
        Assert.True(Charge.GetEnergy() > 0);
        Host.SetAxis("Horizontal", 0);
        Host.SetAxis("Vertical", 0);
        Host.Run(1.1f);
        Assert.Equal(0, ship.transform.eulerAngles.z);
        Assert.InRange(flame.points[1].z, -5.6f, -5);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void FireShootsTheColourAndLevelChargedShotsLaserHeldAndMissilesDrift()
    {
        Deploy();
        Host.HoldButton("Fire1");
        Assert.True(Host.RunUntil(() => Named("WeaponGreenShot").Length > 0, 1));
        Assert.Equal(3, Named("WeaponGreenShot").Length);
        Host.ReleaseButton("Fire1");
        Assert.True(Host.RunUntil(() => Charge.GetEnergy() == 100, 1.1f));
        Host.HoldButton("Fire1");
        Host.Step();
        Host.ReleaseButton("Fire1");
        Assert.Single(Named("WeaponGreenBigShot"));
        Assert.Equal(0, Charge.GetEnergy());

        Host.PressButton("Weapon");
        Host.Step();
        Assert.Equal(EnumWeaponType.Blue, sys.GetWeaponType());
        sys.SetBlueLevel(200);
        EnemyData enemy = Enemy(2, 30);
        Host.HoldButton("Fire1");
        Host.Run(0.5f);
        Assert.True(Laser(1).actived && Laser(1).renderer.enabled && Laser(2).actived);
        Assert.InRange(enemy.GetHitPoints(), 460, 480);
        Host.ReleaseButton("Fire1");
        Host.Step();
        Assert.False(Laser(1).actived || Laser(1).renderer.enabled);

        Host.PressButton("Weapon");
        Host.Step();
        Assert.Equal(EnumWeaponType.Red, sys.GetWeaponType());
        sys.SetRedLevel(200);
        Host.HoldButton("Fire1");
        Assert.True(Host.RunUntil(() => Named("WeaponRedMissile").Length == 2, 1));
        Host.ReleaseButton("Fire1");
        Host.Run(0.5f);
        float[] x = Named("WeaponRedMissile").Select(m => m.transform.position.x).OrderBy(v => v).ToArray();
        Assert.InRange(x[0], -3.1f, -2.9f);
        Assert.InRange(x[1], 2.9f, 3.1f);
        Assert.Empty(Host.errors);
    }

    [Theory]
    [InlineData(EnumWeaponType.Green, 100, "WeaponGreenShot", "-,-,-,-")]
    [InlineData(EnumWeaponType.Blue, 250, "WeaponBlueShot", "none,none,-,-")]
    [InlineData(EnumWeaponType.Red, 300, "WeaponRedMidShot", "WeaponRedMissile,WeaponRedMissile,-,-")]
    [InlineData(EnumWeaponType.Green, 400, "WeaponGreenMidShot", "WeaponGreenShot,WeaponGreenShot,WeaponGreenShot,WeaponGreenShot")]
    public void TheLevelsHundredsPickTheGunsOfTheColour(EnumWeaponType colour, int level, string main, string sides)
    {
        Host.Step();
        sys.SetWeaponType(colour);
        sys.SetGreenLevel(level);
        sys.SetBlueLevel(level);
        sys.SetRedLevel(level);
        ((PlayerWeaponSystem)ship.GetComponentInChildren(typeof(PlayerWeaponSystem))).ConfigWeaponSystem();
        Assert.Equal(main, guns[0].ammoType1);
        Assert.Equal(sides, string.Join(",", guns.Skip(1).Select(g => g.enabled ? g.ammoType1 : "-")));
    }

    [Theory]
    [InlineData(100, "WeaponGreenBigShot", 1)]
    [InlineData(95, "WeaponGreenShot", 3)]
    public void OnlyExactlyFullEnergyFiresTheChargedShot(float energy, string shot, int count)
    {
        Deploy();
        Charge.SetCanCharge(false);
        Charge.SetEnergy(energy);
        Host.HoldButton("Fire1");
        Host.Step();
        Assert.Equal(count, Named(shot).Length);
    }
}
