// The player's ship (MoveShip, RotateShip, ShipJetFX, PlayerWeaponSystem, ShootShip,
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
    /// <summary>
    /// xUnit builds a new instance for each test, so these fields and the constructor's scene are
    /// fresh every time.
    /// </summary>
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
        // The energy checks below (full at 100 within 1.1 s of release) rely on this charge rate.
        faseDados.AddComponent<ChargeEnergy>().chargeRate = 0.05f;
        ((ShipSounds)faseDados.GetComponent(typeof(ShipSounds))).som = new AudioClip[6];
        // This registers nine shot prefabs named _Projectiles/Weapon + colour + size, so they can
        // be loaded by that path. The missile prefab also carries PlayerMissileControl.
        foreach (string c in new[] { "Green", "Blue", "Red" })
            foreach (string s in new[] { "Shot", "MidShot", "BigShot" })
                World.Prefab("_Projectiles/Weapon" + c + s, typeof(Projectile));
        World.Prefab("_Projectiles/WeaponRedMissile", typeof(Projectile), typeof(PlayerMissileControl));
        World.Prefab("_Explosions/ShipBoom");

        ship = new GameObject("Player");
        // The Player tag is the one EnemyShot's ShotHit aims at.
        ship.tag = "Player";
        ship.AddComponent<Collider>();
        ship.AddComponent<MoveShip>();
        ship.AddComponent<RotateShip>();
        ship.AddComponent<PlayerCollisions>().explosion = "ShipBoom";
        Child(ship, "JetFX", 0, 0, typeof(LineRenderer), typeof(ShipJetFX));
        ((ShipJetFX)ship.GetComponentInChildren(typeof(ShipJetFX))).aniSpeed = 0.05f;
        GameObject weapons = Child(ship, "WeaponSystem", 0, 0, typeof(PlayerWeaponSystem));
        string[] names = { "GunMain", "GunR1", "GunL1", "GunR2", "GunL2" };
        // The guns sit at x = 0, ±2 and ±4 and z = 1, and only indices 1 and 2 (GunR1 and GunL1)
        // get a LaserCanon child.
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
        // transform.position is in world space, so the child sits at (x, 0, z) wherever its parent
        // is.
        go.transform.position = new Vector3(x, 0, z);
        return go;
    }

    private static EnemyData Enemy(float x, float z)
    {
        var go = new GameObject("DarkNeedle");
        go.tag = "enemy";
        // A 2-unit box collider and 500 hit points give damage checks a known starting value.
        go.AddComponent<Collider>().size = new Vector3(2, 2, 2);
        go.AddComponent<Rigidbody>();
        EnemyData enemy = go.AddComponent<EnemyData>();
        enemy.hitPoints = enemy.resetHitPoints = 500;
        go.transform.position = new Vector3(x, 0, z);
        return enemy;
    }

    /// <summary>
    /// Names must match exactly, so an instance must be looked up by its full name, for example
    /// "ShipBoom(Clone)".
    /// </summary>
    private static GameObject[] Named(string name) { return Host.SceneObjects().Where(go => go.name == name).ToArray(); }

    private static void Touch(GameObject a, GameObject b)
    {
        // Each side gets OnTriggerEnter with the other's collider, as a physics contact would
        // deliver it, with a receiving first.
        a.SendMessage("OnTriggerEnter", b.GetComponent<Collider>());
        b.SendMessage("OnTriggerEnter", a.GetComponent<Collider>());
    }

    private MoveShip Move { get { return (MoveShip)ship.GetComponent(typeof(MoveShip)); } }
    private PlayerCollisions Col { get { return (PlayerCollisions)ship.GetComponent(typeof(PlayerCollisions)); } }
    private ChargeEnergy Charge { get { return (ChargeEnergy)faseDados.GetComponent(typeof(ChargeEnergy)); } }
    private PlayerWeaponLaser Laser(int gun) { return (PlayerWeaponLaser)guns[gun].GetComponentInChildren(typeof(PlayerWeaponLaser)); }

    /// <summary>
    /// Deploy runs until the ship may move or 2.5 seconds pass, and its result is not checked.
    /// </summary>
    private void Deploy() { Host.RunUntil(() => Move.GetCanMove(), 2.5f); }

    [Fact]
    public void TheShipDeploysThenFliesBanksAndItsFlameFollows()
    {
        Host.SetAxis("Horizontal", 1);
        Host.SetAxis("Vertical", 1);
        // Both axes are held from the start, but for the first second the ship must stay at the
        // origin with no energy charged.
        Host.Run(1);
        Assert.False(Move.GetCanMove());
        Assert.Equal(Vector3.zero, ship.transform.position);
        Assert.Equal(0, Charge.GetEnergy());
        Assert.True(Host.RunUntil(() => Move.GetCanMove(), 1.1f));
        Host.Run(1);
        // One second at full axes moves the ship about 30 units on each axis, and a bank of 330 is
        // -30 degrees.
        Assert.InRange(ship.transform.position.x, 28, 31);
        Assert.InRange(ship.transform.position.z, 28, 31);
        Assert.InRange(ship.transform.eulerAngles.z, 329, 331);
        var flame = (LineRenderer)ship.transform.Find("JetFX").GetComponent(typeof(LineRenderer));
        // The flame's end point reaches about -7 in z while moving and goes back to about -5.3
        // when idle.
        Assert.InRange(flame.GetPosition(1).z, -7.2f, -6.4f);
        Assert.True(Charge.GetEnergy() > 0);
        Host.SetAxis("Horizontal", 0);
        Host.SetAxis("Vertical", 0);
        Host.Run(1.1f);
        // Within 1.1 seconds of letting go, the bank must be back to exactly 0.
        Assert.Equal(0, ship.transform.eulerAngles.z);
        Assert.InRange(flame.GetPosition(1).z, -5.6f, -5);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void OnTheMobileVersionTheTouchSphereFliesTheShip()
    {
        sys.mobileVersion = true;
        faseDados.AddComponent<GUIpausa>();
        var control = new GameObject("ControlMobile");
        control.AddComponent<GUITexture>();
        control.transform.position = new Vector3(0.25f, 0.2f, 0);
        // The pad covers 0.25 ± 0.25 across and 0.2 ± 0.2 up, and the touch at 0.4, 0.13 falls
        // inside it.
        control.transform.localScale = new Vector3(0.5f, 0.4f, 1);
        ButtonSphereMobile sphere = control.AddComponent<ButtonSphereMobile>();
        sphere.texturesFireButton = new Texture2D[7];
        sphere.mySpark = new GameObject("Spark");
        sphere.mySpark.AddComponent<GUITexture>();
        Child(control, "ButtonAutoFire", 0, 0, typeof(GUITexture));
        // The Vertical axis is held, yet z must stay 0, so on mobile only the touch drives the
        // ship.
        Host.SetAxis("Vertical", 1);
        Deploy();
        // The Touch here is built in pixels, unlike Cockpit.At, which takes screen fractions.
        Host.SetTouches(new Touch(new Vector2(Screen.width * 0.4f, Screen.height * 0.13f), TouchPhase.Moved));
        Host.Run(1);
        Assert.InRange(ship.transform.position.x, 24, 26);
        Assert.Equal(0, ship.transform.position.z);
        Assert.True(ship.transform.eulerAngles.z > 300);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void FireShootsTheColourAndLevelChargedShotsLaserHeldAndMissilesDrift()
    {
        Deploy();
        Host.HoldButton("Fire1");
        // RunUntil returns on the first frame with shots, and that frame must already hold three.
        Assert.True(Host.RunUntil(() => Named("WeaponGreenShot").Length > 0, 1));
        Assert.Equal(3, Named("WeaponGreenShot").Length);
        Host.ReleaseButton("Fire1");
        // Charging only starts once Fire1 is released, and a tap at exactly 100 energy fires a
        // single big shot and empties the energy.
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
        // The enemy at x = 2 is in line with GunR1's laser, and half a second of beam must take 20
        // to 40 of its 500 hit points.
        EnemyData enemy = Enemy(2, 30);
        Host.HoldButton("Fire1");
        Host.Run(0.5f);
        Assert.True(Laser(1).actived && Laser(1).renderer.enabled && Laser(2).actived);
        Assert.InRange(enemy.GetHitPoints(), 460, 480);
        Host.ReleaseButton("Fire1");
        Host.Step();
        // On the frame after release, the laser must be off and no longer drawn.
        Assert.False(Laser(1).actived || Laser(1).renderer.enabled);

        Host.PressButton("Weapon");
        Host.Step();
        Assert.Equal(EnumWeaponType.Red, sys.GetWeaponType());
        sys.SetRedLevel(200);
        Host.HoldButton("Fire1");
        // The missiles must end up near x = ±3, between the inner (±2) and outer (±4) guns;
        // sorting puts the left one first.
        Assert.True(Host.RunUntil(() => Named("WeaponRedMissile").Length == 2, 1));
        Host.ReleaseButton("Fire1");
        Host.Run(0.5f);
        float[] x = Named("WeaponRedMissile").Select(m => m.transform.position.x).OrderBy(v => v).ToArray();
        Assert.InRange(x[0], -3.1f, -2.9f);
        Assert.InRange(x[1], 2.9f, 3.1f);
        Assert.Empty(Host.errors);
    }

    /// <summary>
    /// The side columns are GunR1, GunL1, GunR2 and GunL2, where "-" means disabled and "none"
    /// means enabled with no ammo. With Blue at 250, the inner guns carry the lasers.
    /// </summary>
    [Theory]
    [InlineData(EnumWeaponType.Green, 100, "WeaponGreenShot", "-,-,-,-")]
    [InlineData(EnumWeaponType.Blue, 250, "WeaponBlueShot", "none,none,-,-")]
    [InlineData(EnumWeaponType.Red, 300, "WeaponRedMidShot", "WeaponRedMissile,WeaponRedMissile,-,-")]
    [InlineData(EnumWeaponType.Green, 400, "WeaponGreenMidShot", "WeaponGreenShot,WeaponGreenShot,WeaponGreenShot,WeaponGreenShot")]
    public void TheLevelsHundredsPickTheGunsOfTheColour(EnumWeaponType colour, int level, string main, string sides)
    {
        // The frame comes before the levels are set, and ConfigWeaponSystem is called directly, so
        // the guns are read without waiting for the game to reconfigure.
        Host.Step();
        sys.SetWeaponType(colour);
        sys.SetGreenLevel(level);
        sys.SetBlueLevel(level);
        sys.SetRedLevel(level);
        ((PlayerWeaponSystem)ship.GetComponentInChildren(typeof(PlayerWeaponSystem))).ConfigWeaponSystem();
        Assert.Equal(main, guns[0].ammoType1);
        Assert.Equal(sides, string.Join(",", guns.Skip(1).Select(g => g.enabled ? g.ammoType1 : "-")));
    }

    [Fact]
    public void OnlyExactlyFullEnergyFiresTheChargedShot()
    {
        Deploy();
        Charge.SetCanCharge(false);
        // Charging is off so the energy stays at 95. Below 100, Fire1 gives the normal three green
        // shots and no big shot.
        Charge.SetEnergy(95);
        Host.HoldButton("Fire1");
        Host.Step();
        Assert.Equal(3, Named("WeaponGreenShot").Length);
    }

    private static GameObject EnemyShot()
    {
        // The (Clone) suffix is part of the name, and it comes back as the killer, encoded as %28
        // and %29, in ADeathIsPostedWithItsKillerTimeAndShip.
        var shot = new GameObject("EnemyShot(Clone)");
        shot.AddComponent<Rigidbody>();
        shot.AddComponent<Collider>();
        ShotHit hit = shot.AddComponent<ShotHit>();
        hit.myTargetTag = "Player";
        hit.power = 1;
        return shot;
    }

    [Fact]
    public void AnEnemyShotKillsTheShipWhichReturnsInvincibleWithALifeLess()
    {
        Deploy();
        Host.SetAxis("Horizontal", 1);
        Host.Run(0.5f);
        Host.SetAxis("Horizontal", 0);
        // One hit takes a life (3 to 2), leaves one ShipBoom, removes the shot, and makes the ship
        // invincible and unable to move.
        Touch(EnemyShot(), ship);
        Host.Step();
        Assert.Equal(2, sys.GetLives());
        Assert.Single(Named("ShipBoom(Clone)"));
        Assert.Empty(Named("EnemyShot(Clone)"));
        Assert.False(Move.GetCanMove());
        Assert.True(Col.GetInvencible());
        // A second hit during invincibility costs no life, and after respawn the ship is back at
        // the origin and invincibility has ended.
        Touch(EnemyShot(), ship);
        Host.Run(1);
        Assert.Equal(2, sys.GetLives());
        Assert.True(Host.RunUntil(() => Move.GetCanMove(), 1.1f));
        Assert.False(Col.GetInvencible());
        Assert.Equal(Vector3.zero, ship.transform.position);
        Assert.Equal("Stage1", sys.GetLevel());
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void TheLastLifeLostLoadsGameOverAndTheShipStaysDown()
    {
        Host.RegisterScene("GameOver", () => { });
        Deploy();
        sys.SetLives(0);
        // With 0 lives, a death sets the count to -1. No scene loads within 1.9 seconds, and
        // GameOver must load within the 0.2 seconds after that.
        Col.death();
        Assert.Equal(-1, sys.GetLives());
        Host.Run(1.9f);
        Assert.Equal("", Application.loadedLevelName);
        Assert.False(Move.GetCanMove());
        World.RunUntilScene("GameOver", 0.2f);
        Assert.Empty(Host.errors);
    }

    [Theory]
    [InlineData(0, 2)]
    [InlineData(1.2f, 3)]
    public void AnExplosionKillsOnlyWhileLive(float after, int lives)
    {
        World.Prefab("_Explosions/ChaosBomb", typeof(ExplosionForce)).GetComponent<ExplosionForce>().killPlayer = true;
        Deploy();
        var bomb = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("_Explosions/ChaosBomb"), new Vector3(0, 0, 30), Quaternion.identity);
        Host.Step();
        // A bomb touched at once kills (lives go to 2); after 1.2 seconds it no longer does (lives
        // stay 3).
        Host.Run(after);
        Touch(bomb, ship);
        Assert.Equal(lives, sys.GetLives());
    }

    [Fact]
    public void AnExplosionHurtsTheEnemiesAroundIt()
    {
        EnemyData near = Enemy(0, 40), far = Enemy(20, 40);
        Host.Step();
        // The blast at z = 41 is one unit from the near enemy and about 20 from the far one. Only
        // the near enemy loses 100 hit points.
        new GameObject("Blast").AddComponent<ExplosionForce>().transform.position = new Vector3(0, 0, 41);
        Host.Step();
        Assert.Equal(400, near.GetHitPoints());
        Assert.Equal(500, far.GetHitPoints());
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void AnEnemyBeamKillsTheShipAndSparesItsOwnEmitter()
    {
        EnemyData boss = Enemy(0, 60);
        GameObject beam = Child(boss.gameObject, "LaserCannon", 0, 59, typeof(LineRenderer), typeof(PlayerWeaponLaser));
        // Turning the beam 180 degrees points it down -z, from z = 59 toward the ship at the
        // origin. The ship loses a life while the boss keeps all 500 hit points.
        beam.transform.eulerAngles = new Vector3(0, 180, 0);
        Deploy();
        ((PlayerWeaponLaser)beam.GetComponent(typeof(PlayerWeaponLaser))).actived = true;
        Host.Step();
        Assert.Equal(2, sys.GetLives());
        Assert.Equal(500, boss.GetHitPoints());
        Assert.True(beam.renderer.enabled);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void RadiationAtAHundredKillsTheShipWithItsBanner()
    {
        GUIradiation radiation = faseDados.AddComponent<GUIradiation>();
        var pool = new GameObject("PoolRockRad");
        for (int i = 0; i < 3; i++) new GameObject("RockRad").transform.parent = pool.transform;
        Deploy();
        // Radiation starting at 99.5 passes 100 within 0.6 seconds. That costs a life, shows the
        // banner and sets radiation back into the range 0 to 1.
        radiation.radiation = 99.5f;
        Host.Run(0.6f);
        Assert.Equal(2, sys.GetLives());
        Assert.Contains("LETHAL RADIATION!", Host.Texts("Box"));
        Assert.InRange(radiation.radiation, 0, 1);
        Assert.Empty(Host.errors);
    }

    /// <summary>
    /// Rows read: item name, pilot ship, level before and after, then lives and points. Where a
    /// level is already capped (green at 400, red at 300 on battleray) it stays put and 1 point is
    /// scored instead. On lasermark the red level can still rise from 300 to 400. ChargeCrystal R
    /// adds 10 to the green level, and Capsule adds a life.
    /// </summary>
    [Theory]
    [InlineData("PowerRed", "battleray", 100, 200, 3, 0)]
    [InlineData("PowerGreen", "battleray", 400, 400, 3, 1)]
    [InlineData("PowerRed", "battleray", 300, 300, 3, 1)]
    [InlineData("PowerRed", "lasermark", 300, 400, 3, 0)]
    [InlineData("ChargeCrystal R", "battleray", 200, 210, 3, 0)]
    [InlineData("Capsule(Clone)", "battleray", 200, 200, 4, 0)]
    public void ItemsAreCollectedWithinTheLevelCaps(string item, string pilotShip, int before, int after, int lives, int points)
    {
        Host.Step();
        sys.SetPlayerShip(pilotShip);
        sys.SetWeaponType(EnumWeaponType.Green);
        if (item.StartsWith("PowerRed")) sys.SetRedLevel(before); else sys.SetGreenLevel(before);
        var go = new GameObject(item);
        go.AddComponent<Collider>();
        Touch(go, ship);
        Host.Step();
        // A destroyed Unity object converts to false, so the item must be consumed.
        Assert.False(go);
        Assert.Equal(after, item.StartsWith("PowerRed") ? sys.GetRedLevel() : sys.GetGreenLevel());
        Assert.Equal(lives, sys.GetLives());
        Assert.Equal(points, sys.GetPontos());
    }

    [Fact]
    public void ADeathIsPostedWithItsKillerTimeAndShip()
    {
        faseDados.AddComponent<TesteDificuldadeDAO>();
        // A raw listener acts as the HTTP proxy. It reads until "shipcode=" arrives, then answers
        // 200 with "ok".
        var server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        Task<string> posted = Task.Run(() =>
        {
            using (TcpClient client = server.AcceptTcpClient())
            using (NetworkStream stream = client.GetStream())
            {
                var buffer = new byte[4096];
                string request = "";
                while (!request.Contains("shipcode=")) request += System.Text.Encoding.ASCII.GetString(buffer, 0, stream.Read(buffer, 0, buffer.Length));
                byte[] answer = System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 2\r\nConnection: close\r\n\r\nok");
                stream.Write(answer, 0, answer.Length);
                return request;
            }
        });
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port);
        try
        {
            Deploy();
            // The posted time of 3 fits the deploy wait plus these 1.5 seconds.
            Host.Run(1.5f);
            Touch(EnemyShot(), ship);
            // The test waits up to 5 seconds for "Test ok" in Host.log.
            Assert.True(Host.RunUntil(() => Host.log.Contains("Test ok"), 5));
        }
        finally
        {
            // The finally block clears the proxy and stops the listener even when an assertion
            // fails.
            Environment.SetEnvironmentVariable("http_proxy", null);
            server.Stop();
        }
        Assert.Contains("/addplayerdeath.php", posted.Result);
        // The body must end with the killer's name with its parentheses URL-encoded, then the time
        // and the ship code.
        Assert.EndsWith("killer=EnemyShot%28Clone%29&time=3&shipcode=battleray", posted.Result);
        Assert.Empty(Host.errors);
    }
}
