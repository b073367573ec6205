// The mobile controls (ButtonSphereMobile with MoveShip and RotateShip, GUIcontrolMobile
// with ButtonMoveShipMobile, GUIcontrol, ButtonMenuMobile), DadosSys.mobileVersion set as a mobile
// build sets it.
using System.Linq;
using UnityEngine;
using Xunit;

public class MobileTests
{
    public MobileTests() { World.Reset(); }

    [Fact]
    public void TheJoystickMovesAndBanksTheShipAndItsButtonsToggleFireChangeWeaponAndPause()
    {
        // The second argument is true here and false in OnDesktopTheTouchControlsStandDown, and
        // that flag is what decides whether the touch controls act or stand down.
        DadosSys sys = Cockpit.Stage("Stage1", true);
        GameObject ship = Cockpit.Ship();
        Cockpit.Panel();
        // 2.1 seconds is past the point where the pause tap starts to count (a tap at 1 second is
        // ignored, see ThePauseTouchWaitsForTheStagesFadeIn), and past the deploy time PlayerTests
        // shows for the ship (it cannot move at 1 second but can by 2.1).
        Host.Run(2.1f);
        // Cockpit.At takes screen fractions, so 0.48 lies right of the neutral point at 0.26 used
        // in the theory below, far enough that the direction is clamped to a full 1.
        Host.SetTouches(Cockpit.At(0.48f, 0.13f, TouchPhase.Began));
        // A Began frame comes before the Moved frames, so the hold starts the way a real touch
        // would.
        Host.Step();
        Host.SetTouches(Cockpit.At(0.48f, 0.13f, TouchPhase.Moved));
        Host.Run(0.5f);
        MoveShip move = ship.GetComponent<MoveShip>();
        Assert.Equal(1, move.GetDirection().x);
        // Half a second of full right input puts the ship at about x = 15, which is about 30 units
        // per second, the same speed PlayerTests measures with the keyboard axis.
        Assert.InRange(ship.transform.position.x, 14, 16);
        // eulerAngles.z is reported in the range 0 to 360, so 343 to 347 is a bank of about -15
        // degrees.
        Assert.InRange(ship.transform.eulerAngles.z, 343, 347);
        Host.SetTouches(Cockpit.At(0.48f, 0.13f, TouchPhase.Ended));
        Host.Step();
        // The Ended touch is kept for one frame and then cleared, and the direction must read 0
        // after that.
        Host.SetTouches();
        Assert.Equal(0, move.GetDirection().x);

        PlayerWeaponSystem weapons = ship.GetComponent<PlayerWeaponSystem>();
        // The path requires Cockpit.Panel to have created ButtonAutoFire under ControlMobile, and
        // its texture name shows the auto-fire state: fire1 when on, fire0 when off.
        GUITexture fireButton = GameObject.Find("ControlMobile/ButtonAutoFire").GetComponent<GUITexture>();
        Cockpit.Tap(0.8f, 0.2f);
        Assert.True(weapons.IsShooting());
        Assert.Equal("fire1", fireButton.texture.name);
        Host.Run(0.2f);
        // The default weapon colour is green, so after 0.2 seconds of auto-fire a WeaponGreenShot
        // must exist.
        Assert.Contains(Host.SceneObjects(), go => go.name == "WeaponGreenShot");
        Cockpit.Tap(0.8f, 0.2f);
        Assert.False(weapons.IsShooting());
        Assert.Equal("fire0", fireButton.texture.name);
        // One finger steers while another taps fire; lifting the steering finger stops the ship.
        Host.SetTouches(Cockpit.At(0.48f, 0.13f, TouchPhase.Moved), Cockpit.At(0.8f, 0.2f, TouchPhase.Began));
        Host.Step();
        Assert.True(weapons.IsShooting());
        Assert.Equal(1, move.GetDirection().x);
        // The steering finger ends while the fire finger stays down, and the direction still drops
        // to 0, so a second touch elsewhere does not keep the ship moving.
        Host.SetTouches(Cockpit.At(0.48f, 0.13f, TouchPhase.Ended), Cockpit.At(0.8f, 0.2f, TouchPhase.Stationary));
        Host.Step();
        Assert.Equal(0, move.GetDirection().x);
        // This tap turns off the auto-fire switched on at the Began above, and the tap at 0.6
        // changes the weapon from Green to Blue.
        Cockpit.Tap(0.8f, 0.2f);
        Cockpit.Tap(0.6f, 0.2f);
        Assert.Equal(EnumWeaponType.Blue, sys.GetWeaponType());
        Cockpit.Tap(0.5f, 0.9f);
        Assert.Equal(0, Time.timeScale);
        // Once the game is paused (timeScale 0), the weapon tap must leave the colour at Blue.
        Cockpit.Tap(0.6f, 0.2f);
        Assert.Equal(EnumWeaponType.Blue, sys.GetWeaponType());
        // Host.errors must stay empty, so nothing in the run may log an error.
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void ThePauseTouchWaitsForTheStagesFadeIn()
    {
        Cockpit.Stage("Stage1", true);
        Cockpit.Ship();
        Cockpit.Panel();
        Host.Run(1);
        Cockpit.Tap(0.5f, 0.9f);
        // After only one second the pause tap changes nothing and timeScale stays 1.
        Assert.Equal(1, Time.timeScale);
    }

    /// <summary>
    /// Each row gives a touch as screen fractions and the expected right (x) and up (z) parts. The
    /// point 0.26, 0.13 is neutral, 0.05 clamps to -1, and 0.26, 0.35 gives a full 1 up. The last
    /// two rows yield no direction at all.
    /// </summary>
    [Theory]
    [InlineData(0.05f, 0.13f, -1, 0)]
    [InlineData(0.2f, 0.13f, -0.7f, 0)]
    [InlineData(0.26f, 0.13f, 0, 0)]
    [InlineData(0.35f, 0.13f, 0.54f, 0)]
    [InlineData(0.26f, 0.05f, 0, -0.7f)]
    [InlineData(0.26f, 0.35f, 0, 1)]
    [InlineData(0.35f, 0.45f, 0, 0)]
    [InlineData(0.6f, 0.2f, 0, 0)]
    public void TheSparkPositionMapsOntoAMoveDirection(float x, float y, float right, float up)
    {
        Cockpit.Stage("Stage1", true);
        Cockpit.Ship();
        ButtonSphereMobile panel = Cockpit.Panel();
        Host.Step();
        // The direction is computed from the spark position that GetSparkPosition derives from the
        // pixel, not from the raw touch point, and the fractions are scaled to pixels by the
        // screen size.
        Vector3 direction = panel.GetMoveDirection(panel.GetSparkPosition(new Vector3(x * Screen.width, y * Screen.height, 0)));
        // The game plane is x–z, so the up part is read from z, and both parts are compared to
        // three decimals.
        Assert.Equal(right, direction.x, 3);
        Assert.Equal(up, direction.z, 3);
    }

    /// <summary>GUIcontrolMobile with its six ButtonMoveShipMobile children, 10% of the screen each.</summary>
    private static GUIcontrolMobile Pad()
    {
        var pad = new GameObject("GUIcontrolMobile");
        foreach (string n in new[] { "Up", "Down", "Left", "Right", "Fire", "Pause" })
        {
            var button = new GameObject(n);
            button.AddComponent<GUITexture>();
            ButtonMoveShipMobile b = button.AddComponent<ButtonMoveShipMobile>();
            // The textures are named so the test can tell the Fire button's state by name: charge
            // while not shooting, auto while shooting.
            b.chargeTex = new Texture2D { name = "charge" };
            b.autoTex = new Texture2D { name = "auto" };
            button.transform.parent = pad.transform;
            button.transform.localScale = new Vector3(0.1f, 0.1f, 1);
        }
        // GUIcontrolMobile is added last, so all six children already exist when Unity runs its
        // Awake during AddComponent.
        return pad.AddComponent<GUIcontrolMobile>();
    }

    private static void Hold(string button, params TouchPhase[] phases)
    {
        // A GUITexture's position is in screen fractions, the same units Cockpit.At takes, so the
        // button's centre can be used directly as the touch point.
        Vector3 p = GameObject.Find("GUIcontrolMobile/" + button).transform.position;
        foreach (TouchPhase phase in phases)
        {
            Host.SetTouches(Cockpit.At(p.x, p.y, phase));
            Host.Step();
        }
        Host.SetTouches();
    }

    [Fact]
    public void TheButtonPadReportsItsDirectionTogglesFireAndPauses()
    {
        Cockpit.Stage("Stage1", true);
        GUIcontrolMobile pad = Pad();
        string[] names = { "Up", "Down", "Left", "Right", "Fire", "Pause" };
        // Each button is 0.1 wide and these centres are at least 0.1 apart, so no two buttons
        // overlap.
        float[,] at = { { 0.15f, 0.3f }, { 0.15f, 0.1f }, { 0.05f, 0.2f }, { 0.25f, 0.2f }, { 0.85f, 0.2f }, { 0.95f, 0.95f } };
        for (int i = 0; i < names.Length; i++) GameObject.Find("GUIcontrolMobile/" + names[i]).transform.position = new Vector3(at[i, 0], at[i, 1], 0);
        Host.Step();
        GUITexture fire = GameObject.Find("GUIcontrolMobile/Fire").GetComponent<GUITexture>();
        Assert.Equal("charge", fire.texture.name);

        Hold("Up", TouchPhase.Began, TouchPhase.Stationary);
        Assert.Equal(new Vector3(0, 0, 1), pad.getDirection());
        // Holding Left after Up gives pure left, not a diagonal, so the latest held button alone
        // sets the direction.
        Hold("Left", TouchPhase.Began, TouchPhase.Stationary);
        Assert.Equal(new Vector3(-1, 0, 0), pad.getDirection());
        Hold("Left", TouchPhase.Ended, TouchPhase.Ended);
        Assert.Equal(new Vector3(0, 0, 0), pad.getDirection());

        // A Began plus Ended press toggles fire, and a second press toggles it back.
        Hold("Fire", TouchPhase.Began, TouchPhase.Ended);
        Assert.True(pad.isShooting());
        Assert.Equal("auto", fire.texture.name);
        Hold("Fire", TouchPhase.Began, TouchPhase.Ended);
        Assert.False(pad.isShooting());
        Assert.Equal("charge", fire.texture.name);
        Hold("Pause", TouchPhase.Began, TouchPhase.Stationary);
        Assert.Equal(0, Time.timeScale);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void TheOnScreenButtonsReportDirectionAndFireWhileHeld()
    {
        Cockpit.Stage("Stage1", true);
        GUIcontrol control = new GameObject("GUIcontrol").AddComponent<GUIcontrol>();
        Host.Step();
        foreach (var press in new[] { ("UP", 0f, 1f, false), ("LEFT", -1f, 0f, false), ("FIRE", 0f, 0f, true) })
        {
            // GUIcontrol draws labelled buttons, and Host.drawn records each one with its text and
            // rect. The mouse is held at the rect's centre, for example (xMin + xMax) / 2 across.
            Rect r = Host.drawn.Single(d => d.text == press.Item1).rect;
            Host.HoldMouse(new Vector2((r.xMin + r.xMax) / 2, (r.yMin + r.yMax) / 2));
            Host.Step();
            Assert.Equal(new Vector3(press.Item2, 0, press.Item3), control.getDirection());
            Assert.Equal(press.Item4, control.isShooting());
        }
        // Releasing the mouse must bring the direction back to zero, because the buttons act only
        // while held.
        Host.HoldMouse(null);
        Host.Step();
        Assert.Equal(new Vector3(0, 0, 0), control.getDirection());
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void OnDesktopTheTouchControlsStandDown()
    {
        Cockpit.Stage("Stage1", false);
        Pad();
        new GameObject("GUIcontrol").AddComponent<GUIcontrol>();
        Host.Frames(2);
        // GameObject.Find only returns active objects, so after two desktop frames the pad must be
        // destroyed or inactive, and GUIcontrol must draw no UP button.
        Assert.Null(GameObject.Find("GUIcontrolMobile"));
        Assert.DoesNotContain("UP", Host.Texts());
    }

    [Fact]
    public void TheMenuButtonReportsATouchOnIt()
    {
        World.Sistema();
        var go = new GameObject("ButtonMenu");
        go.AddComponent<GUITexture>();
        // The button's centre is at 0.5, 0.5 and it is 0.2 wide, so a touch at 0.9 is off it.
        go.transform.position = new Vector3(0.5f, 0.5f, 0);
        go.transform.localScale = new Vector3(0.2f, 0.1f, 1);
        ButtonMenuMobile button = go.AddComponent<ButtonMenuMobile>();
        Host.Step();
        // The rows check that the button reads active on a Began or Stationary touch on it,
        // inactive on a touch elsewhere, and inactive once the touch on it ends.
        var steps = new[] { (0.5f, 0.5f, TouchPhase.Began, true), (0.5f, 0.5f, TouchPhase.Stationary, true), (0.9f, 0.5f, TouchPhase.Began, false), (0.5f, 0.5f, TouchPhase.Began, true), (0.5f, 0.5f, TouchPhase.Ended, false) };
        foreach (var s in steps)
        {
            Host.SetTouches(Cockpit.At(s.Item1, s.Item2, s.Item3));
            Host.Step();
            Assert.Equal(s.Item4, button.isActived());
        }
        Assert.Empty(Host.errors);
    }
}
