// The tutorial (TutorialFactory, CheckMove, CheckShoot, TutorialEnemy, CheckWeapon,
// GUItutorial), on desktop input and on the mobile version's touch panel. Cockpit below is the
// host setup the HUD and mobile tests share: a stage with the "Player" ship and the touch panel.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class TutorialTests
{
    private readonly ITestOutputHelper output;

    /// <summary>
    /// xUnit makes a new instance for each test, so World.Reset runs before every test: an empty
    /// scene, fresh boot prefabs and emptied PlayerPrefs, with nothing shared between tests.
    /// </summary>
    public TutorialTests(ITestOutputHelper output) { this.output = output; World.Reset(); }

    /// <summary>The Tutorial scene: TutorialFactory, MobileArrows, the ship and the lesson prefabs.</summary>
    private static DadosSys Tutorial(bool mobile)
    {
        // Cockpit.Stage sets up Sistema, FaseDados with level "Tutorial" and the nine projectile
        // prefabs, and stores DadosSys in Cockpit.Sys.
        DadosSys sys = Cockpit.Stage("Tutorial", mobile);
        // Arrows() finds these children by the path "MobileArrows/" plus the name, so the three
        // names here must match the ones it reads.
        var arrows = new GameObject("MobileArrows");
        foreach (string n in new[] { "ArrowSphere", "ArrowCharge", "ArrowWeapon" })
        {
            var arrow = new GameObject(n);
            arrow.AddComponent<MeshRenderer>();
            arrow.transform.parent = arrows.transform;
        }
        World.Prefab("_Tutorial/CheckMove", typeof(CheckMove), typeof(GUItutorial));
        // CheckShoot is built by hand rather than with World.Prefab because its five targets must
        // be children of the prefab; it is registered under the same kind of Resources path.
        var shoot = new GameObject("CheckShoot");
        shoot.AddComponent<CheckShoot>();
        shoot.AddComponent<GUItutorial>();
        for (int i = 0; i < 5; i++)
        {
            var target = new GameObject("Target");
            target.tag = "enemy";
            target.AddComponent<Collider>().size = new Vector3(4, 4, 4);
            target.AddComponent<TutorialEnemy>().targetZ = 60;
            EnemyData data = target.AddComponent<EnemyData>();
            // The tag "enemy" matches ShotHit.myTargetTag in Cockpit.Stage and the tag Cockpit.Fly
            // checks before it delivers OnTriggerEnter. Valor 100 per target is where the desktop
            // test's 500 points come from: five targets at 100 each.
            data.hitPoints = data.resetHitPoints = 10;
            data.defense = 10;
            data.valor = 100;
            target.transform.parent = shoot.transform;
            // With i from 0 to 4, the local x positions are -16, -8, 0, 8 and 16, so 4-wide
            // colliders leave a 4-unit gap between targets.
            target.transform.localPosition = new Vector3(i * 8 - 16, 0, 0);
        }
        Host.RegisterPrefab("_Tutorial/CheckShoot", shoot);
        World.Prefab("_Tutorial/CheckWeapon", typeof(CheckWeapon), typeof(GUItutorial));
        Cockpit.Ship();
        if (mobile) Cockpit.Panel();
        new GameObject("TutorialFactory").AddComponent<TutorialFactory>();
        return sys;
    }

    /// <summary>
    /// SingleOrDefault gives null when no GUItutorial drew text this frame and throws if two did,
    /// so every read also checks that at most one lesson box is on screen.
    /// </summary>
    private static string Lesson()
    {
        return Host.drawn.Where(d => d.owner is GUItutorial).Select(d => d.text).SingleOrDefault();
    }

    private static List<GameObject> Targets()
    {
        // Targets that are shot down stop counting once they are inactive in the hierarchy.
        // ShootTargets uses the count to tell when it is done and puts it in its failure message.
        return Host.SceneObjects().Where(go => go.activeInHierarchy && go.GetComponent<TutorialEnemy>() != null).ToList();
    }

    /// <summary>Steers the ship under each target in turn and fires (fire held, or auto-fire on).</summary>
    private static void ShootTargets(Action<float> steer)
    {
        GameObject ship = GameObject.FindWithTag("Player");
        // In each frame ShootTargets aims at the first remaining target. It steers by the sign of
        // dx, with a dead zone of one unit: a target at x -16 with the ship at 0 gives dx -16, so
        // steer(-1).
        Assert.True(Cockpit.Fly(() =>
        {
            GameObject target = Targets().FirstOrDefault();
            if (target == null) return true;
            float dx = target.transform.position.x - ship.transform.position.x;
            steer(Math.Abs(dx) < 1 ? 0 : Math.Sign(dx));
            return false;
        }, 20), "targets left: " + Targets().Count);
        // This last steer(0) releases the axis or touch. It also calls the desktop test's read
        // once more, which is how "Good job pilot!" after the last target gets recorded.
        steer(0);
    }

    [Fact]
    public void TheThreeLessonsOnDesktopEndInStageOne()
    {
        Tutorial(false);
        var seen = new List<string>();
        // read records a text only when it differs from the last one recorded, so seen lists each
        // change of lesson text once. A frame with no lesson would add null, and the final
        // comparison would reject it.
        Action read = () => { if (Lesson() != seen.LastOrDefault()) seen.Add(Lesson()); };
        Host.Run(0.1f);
        read();
        // Each tuple holds one axis for a single frame: up, down, right, left, then horizontal
        // back to zero. Vertical is left at -1 until it is released below.
        foreach (var axis in new[] { ("Vertical", 1), ("Vertical", -1), ("Horizontal", 1), ("Horizontal", -1), ("Horizontal", 0) })
        {
            Host.SetAxis(axis.Item1, axis.Item2);
            Host.Step();
            read();
        }
        Host.SetAxis("Vertical", 0);
        // The 3.1 seconds cover the first "Good job pilot!" until lesson 2 appears with all five
        // targets in place.
        Host.Run(3.1f);
        read();
        Assert.Equal(5, Targets().Count);
        // Fire stays held through the whole sweep. Because read runs inside steer, each frame
        // records the falling "Remaining targets" count from 5 down to 1.
        Host.HoldButton("Fire1");
        ShootTargets(x => { Host.SetAxis("Horizontal", x); read(); });
        Host.ReleaseButton("Fire1");
        Host.Run(2.1f);
        read();
        // The count shows 0, 1 and 2 before "Good job pilot!". The third press goes straight to
        // the completion text, so "3 / 3" never shows.
        for (int i = 0; i < 3; i++)
        {
            Host.PressButton("Weapon");
            Host.Step();
            read();
        }
        Host.Run(3.1f);
        output.WriteLine(string.Join("\n----\n", seen));
        Assert.Equal(new[]
        {
            "LESSON 1 - STARSHIP CONTROLS\nPUSH the directional buttons :\nUp, Down, Left, Right\nto move the ship!",
            "Good job pilot!\nTime to test your\nweapon system.",
            "LESSON 2 - SHOOT\nPUSH the [Ctrl] button:\nto shoot!\nRemaining targets: [5]",
            "LESSON 2 - SHOOT\nPUSH the [Ctrl] button:\nto shoot!\nRemaining targets: [4]",
            "LESSON 2 - SHOOT\nPUSH the [Ctrl] button:\nto shoot!\nRemaining targets: [3]",
            "LESSON 2 - SHOOT\nPUSH the [Ctrl] button:\nto shoot!\nRemaining targets: [2]",
            "LESSON 2 - SHOOT\nPUSH the [Ctrl] button:\nto shoot!\nRemaining targets: [1]",
            "Good job pilot!",
            "LESSON 3 - SELECT WEAPON\nPUSH the Spacebar to\nchange your weapon!\nDONE: 0 / 3",
            "LESSON 3 - SELECT WEAPON\nPUSH the Spacebar to\nchange your weapon!\nDONE: 1 / 3",
            "LESSON 3 - SELECT WEAPON\nPUSH the Spacebar to\nchange your weapon!\nDONE: 2 / 3",
            "Good job pilot!",
        }, seen);
        Assert.Null(Lesson());
        World.RunUntilScene("Stage1", 7);
        // 500 is five targets at valor 100 each.
        Assert.Equal(500, Cockpit.Sys.GetPontos());
        Assert.Empty(Host.errors);
    }

    private static bool[] Arrows()
    {
        // The order is Sphere, Charge, Weapon: each lesson should show only its own arrow.
        return new[] { "ArrowSphere", "ArrowCharge", "ArrowWeapon" }.Select(n => GameObject.Find("MobileArrows/" + n).renderer.enabled).ToArray();
    }

    [Fact]
    public void OnTheMobileVersionTheLessonsTakeTouchesAndTheArrowsPointAtEachControl()
    {
        DadosSys sys = Tutorial(true);
        Host.Run(0.1f);
        Assert.Equal(new[] { true, false, false }, Arrows());
        Assert.StartsWith("LESSON 1 - STARSHIP CONTROLS\nTouch the Sphere", Lesson());
        // Taps above, below, left and right of the joystick: x 0.26 with y 0.35 and 0.02, then y
        // 0.13 with x 0.05 and 0.48.
        foreach (Vector2 p in new[] { new Vector2(0.26f, 0.35f), new Vector2(0.26f, 0.02f), new Vector2(0.05f, 0.13f), new Vector2(0.48f, 0.13f) })
            Cockpit.Tap(p.x, p.y);
        Host.Run(3.1f);
        Assert.Equal(new[] { false, true, false }, Arrows());
        Assert.StartsWith("LESSON 2 - SHOOT\nTouch the Attack Mode button", Lesson());
        // This taps the Attack Mode button, after which the ship fires with no button held:
        // ShootTargets here only steers.
        Cockpit.Tap(0.8f, 0.2f);
        // Steer -1 and +1 become a finger moving at x 0.05 or 0.48. Steer 0 becomes a finger
        // lifted at the centre x 0.26.
        ShootTargets(x => Host.SetTouches(Cockpit.At(x < 0 ? 0.05f : x > 0 ? 0.48f : 0.26f, 0.13f, x == 0 ? TouchPhase.Ended : TouchPhase.Moved)));
        Host.SetTouches();
        Host.Run(2.1f);
        Assert.Equal(new[] { false, false, true }, Arrows());
        for (int i = 0; i < 3; i++) Cockpit.Tap(0.6f, 0.2f);
        Assert.Equal("Good job pilot!", Lesson());
        Assert.Equal(EnumWeaponType.Green, sys.GetWeaponType());
        Host.Run(3.1f);
        Assert.Equal(new[] { false, false, false }, Arrows());
        World.RunUntilScene("Stage1", 7);
        Assert.Empty(Host.errors);
    }

    [Theory]
    [InlineData(EnumLanguage.englishUSA, "LESSON 3 - SELECT WEAPON\nPUSH the Spacebar to\nchange your weapon!\nDONE: 0 / 3", "Good job pilot!")]
    [InlineData(EnumLanguage.portugueseBRAZIL, "OBJETIVO 3 - SELECIONAR ARMA\nPressione a barra de espaço\npara selecionar a arma!\nCONCLUIDO: 0 / 3", "Bom Trabalho piloto!")]
    public void WeaponChangesWhilePausedDoNotCount(EnumLanguage language, string lesson, string complete)
    {
        Tutorial(false);
        Host.Step();
        Cockpit.Sys.SetLanguage(language);
        // Loading CheckWeapon directly starts at lesson 3 without going through the movement and
        // shooting lessons.
        UnityEngine.Object.Instantiate(Resources.Load("_Tutorial/CheckWeapon"));
        Host.Step();
        // The press made during the pause must leave the counter at "0 / 3", which the next assert
        // checks in the chosen language.
        GameObject.Find("FaseDados").GetComponent<GUIpausa>().PauseGame();
        Host.PressButton("Weapon");
        Host.Step();
        Assert.Contains(lesson, Host.Texts("Box"));
        // Setting the time scale back to 1 is how the test resumes play. The next three presses
        // must then be enough to finish the lesson.
        Time.timeScale = 1;
        for (int i = 0; i < 3; i++)
        {
            Host.PressButton("Weapon");
            Host.Step();
        }
        Assert.Contains(complete, Host.Texts("Box"));
    }
}

/// <summary>Host setups: a stage, the "Player" ship with its five guns, the mobile touch panel.</summary>
public static class Cockpit
{
    /// <summary>
    /// Set by Stage; the tests read points and set the language through it.
    /// </summary>
    public static DadosSys Sys;

    /// <summary>Sistema and the stage's FaseDados with what the ship and the HUD look up there.</summary>
    public static DadosSys Stage(string level, bool mobile, params Type[] scripts)
    {
        Sys = World.Sistema();
        Sys.mobileVersion = mobile;
        GameObject faseDados = World.FaseDados(level, new[] { typeof(AudioSource), typeof(ShipSounds), typeof(ChargeEnergy), typeof(GUIpausa) }.Concat(scripts).ToArray());
        faseDados.GetComponent<ShipSounds>().som = new AudioClip[6];
        faseDados.GetComponent<ChargeEnergy>().chargeRate = 0.05f;
        // Three colours by three sizes give nine prefabs, such as "_Projectiles/WeaponGreenShot",
        // each with speed 60, power 10 and a 1.5-second life.
        foreach (string colour in new[] { "Green", "Blue", "Red" })
            foreach (string kind in new[] { "Shot", "MidShot", "BigShot" })
            {
                GameObject shot = World.Prefab("_Projectiles/Weapon" + colour + kind, typeof(Projectile), typeof(ShotHit), typeof(Rigidbody), typeof(Collider), typeof(DestroyTime));
                shot.tag = "playerShot";
                shot.GetComponent<Projectile>().velocity = 60;
                shot.GetComponent<DestroyTime>().tempo = 1.5f;
                shot.GetComponent<ShotHit>().power = 10;
                shot.GetComponent<ShotHit>().myTargetTag = "enemy";
            }
        return Sys;
    }

    /// <summary>The ship tagged "Player" at z 20, with its main gun and four side guns.</summary>
    public static GameObject Ship()
    {
        var ship = new GameObject("Battleray");
        ship.tag = "Player";
        ship.transform.position = new Vector3(0, 4, 20);
        ship.AddComponent<Collider>();
        ship.AddComponent<MoveShip>();
        ship.AddComponent<RotateShip>();
        PlayerWeaponSystem weapons = ship.AddComponent<PlayerWeaponSystem>();
        weapons.myWeapons = new[] { "GunMain", "GunL1", "GunR1", "GunL2", "GunR2" }.Select((n, i) =>
        {
            var gun = new GameObject(n);
            gun.transform.parent = ship.transform;
            // Integer arithmetic puts the guns at x 0, -1, 1, -2 and 2. For example, i=3 gives
            // -1*4/2 = -2, and i=2 gives 1*3/2 = 1.
            gun.transform.localPosition = new Vector3(i == 0 ? 0 : (i % 2 == 1 ? -1 : 1) * (i + 1) / 2, 0, 1);
            ShootShip s = gun.AddComponent<ShootShip>();
            s.coolDown = 0.15f;
            return s;
        }).ToArray();
        return ship;
    }

    /// <summary>"ControlMobile": the joystick's texture over the lower left of the screen, its spark
    /// and its auto-fire button; the weapon and pause buttons are screen regions.</summary>
    public static ButtonSphereMobile Panel()
    {
        var panel = new GameObject("ControlMobile");
        panel.AddComponent<GUITexture>();
        // The joystick is centred at x 0.26, y 0.2 and spans 0.5 by 0.4 of the screen, which is
        // where the mobile test's direction taps land.
        panel.transform.position = new Vector3(0.26f, 0.2f, 0);
        panel.transform.localScale = new Vector3(0.5f, 0.4f, 1);
        var fire = new GameObject("ButtonAutoFire");
        fire.AddComponent<GUITexture>();
        fire.transform.parent = panel.transform;
        var spark = new GameObject("Spark");
        spark.AddComponent<GUITexture>();
        ButtonSphereMobile sphere = panel.AddComponent<ButtonSphereMobile>();
        sphere.mySpark = spark;
        // Seven textures named fire0 to fire6 are given to the auto-fire button.
        sphere.texturesFireButton = Enumerable.Range(0, 7).Select(i => new Texture2D { name = "fire" + i }).ToArray();
        return sphere;
    }

    /// <summary>A finger at a point given in screen fractions (origin bottom left).</summary>
    public static Touch At(float x, float y, TouchPhase phase)
    {
        // Fractions scale by the current screen size, so x 0.26 always means 26% of the width
        // whatever the resolution.
        return new Touch(new Vector2(x * Screen.width, y * Screen.height), phase);
    }

    /// <summary>A finger put down and lifted at a point, a frame each.</summary>
    public static void Tap(float x, float y)
    {
        // Began and Ended each get their own frame. The touches are cleared afterwards so no
        // finger lingers into later frames.
        Host.SetTouches(At(x, y, TouchPhase.Began));
        Host.Step();
        Host.SetTouches(At(x, y, TouchPhase.Ended));
        Host.Step();
        Host.SetTouches();
    }

    /// <summary>Frames in which shots meeting enemies get OnTriggerEnter, as Unity's contacts give
    /// it, until the condition holds; false if it never did within the seconds.</summary>
    public static bool Fly(Func<bool> done, float seconds)
    {
        // The frame budget is seconds divided by Host.step: with a step of 0.02, 20 seconds gives
        // 1000 frames.
        for (int i = 0; i < seconds / Host.step; i++)
        {
            if (done()) return true;
            Host.Step();
            // Shots are copied into a list before messages are sent. A shot that still overlaps an
            // enemy gets OnTriggerEnter again on every frame it stays there.
            foreach (GameObject shot in Host.SceneObjects().Where(go => go.activeInHierarchy && go.GetComponent<ShotHit>() != null).ToList())
                foreach (Collider c in Physics.OverlapSphere(shot.transform.position, 0.5f))
                    if (c.gameObject.tag == "enemy") shot.SendMessage("OnTriggerEnter", c);
        }
        // This checks once more after the last frame, so a condition met on the final step still
        // counts as success.
        return done();
    }
}
