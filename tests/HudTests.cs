// The HUD (GUIpontos, GUIweaponLevel, GUIweaponWebHUD, PowerUpNumber, GUIpilotFace,
// QuestCounter), on a stage with the ship from Cockpit (TutorialTests.cs).
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds a stage through Cockpit and checks either what the HUD scripts drew in the last
/// frame (Host.drawn) or what they set on the panel's scene objects.
/// </summary>
public class HudTests
{
    public HudTests() { World.Reset(); }

    /// <summary>
    /// The charge bar is measured by its drawn height, which grows with the energy.
    /// </summary>
    private static float Height(GuiRecord r) { return r.rect.yMax - r.rect.yMin; }

    [Fact]
    public void ThePointsLivesAndChargeBarFollowTheGame()
    {
        DadosSys sys = Cockpit.Stage("Stage1", false, typeof(GUIpontos));
        Cockpit.Ship();
        // Running 2.3 s lets the charge build to a value inside the 5 to 95 range asserted below.
        Host.Run(2.3f);
        sys.AddPontos(1500);
        sys.AddLives(-1);
        Host.Step();
        // The lives go from 3 to 2 after AddLives(-1), beside the 1500 points.
        Assert.Contains("Points: 1500   Lives: 2", Host.Texts("Box"));
        float energy = GameObject.Find("FaseDados").GetComponent<ChargeEnergy>().GetEnergy();
        Assert.InRange(energy, 5, 95);
        // The untitled GUIpontos boxes are the bar's fill and then its full frame. At 50 energy,
        // for example, the fill would be 106 high and the frame 212.
        var boxes = Host.drawn.Where(d => d.owner is GUIpontos && d.text == string.Empty).Select(Height).ToList();
        Assert.Equal(212 * energy / 100, boxes[0], 3);
        Assert.Equal(212, boxes[1]);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void LivesBelowZeroShowAsNone()
    {
        DadosSys sys = Cockpit.Stage("Stage1", false, typeof(GUIpontos));
        Host.Step();
        sys.SetLanguage(EnumLanguage.portugueseBRAZIL);
        // Negative lives are expected to read as 0, here in the Portuguese labels.
        sys.SetLives(-1);
        Host.Step();
        Assert.Contains("Pontos: 0   Chances: 0", Host.Texts("Box"));
    }

    [Fact]
    public void AtFullChargeTheBarBlinks()
    {
        Cockpit.Stage("Stage1", false, typeof(GUIpontos));
        Cockpit.Ship();
        ChargeEnergy charge = GameObject.Find("FaseDados").GetComponent<ChargeEnergy>();
        // RunUntil waits up to 5 s for the charge to reach 100 before sampling.
        Assert.True(Host.RunUntil(() => charge.GetEnergy() == 100, 5));
        var alphas = Enumerable.Range(0, 15).Select(i =>
        {
            Host.Step();
            return Host.drawn.First(d => d.owner is GUIpontos && d.text == string.Empty).color.a;
        }).ToList();
        // Over 15 frames at full charge, the fill's alpha must stay between 0.62 and 1.03 and take
        // more than 10 distinct values, which shows it is changing and not fixed.
        Assert.All(alphas, a => Assert.InRange(a, 0.62f, 1.03f));
        Assert.True(alphas.Distinct().Count() > 10);
    }

    [Fact]
    public void OnTheMobileVersionThePointsBoxShowsTheThreeWeaponLevelsMarkingTheSelectedOne()
    {
        DadosSys sys = Cockpit.Stage("Stage1", true, typeof(GUIpontos));
        Cockpit.Ship();
        Cockpit.Panel();
        Host.Step();
        // Red 150 reads Lv.1 at 50% and blue 300 reads Lv.3 MAX, while green shows Lv.2 at 0%. The
        // fourth text is x3, and the 70 points close the row.
        sys.SetRedLevel(150);
        sys.SetBlueLevel(300);
        sys.AddPontos(70);
        Host.Step();
        var boxes = Host.drawn.Where(d => d.owner is GUIpontos && d.text != string.Empty).ToList();
        Assert.Equal(new[] { "  Lv.1\n 50%", "  Lv.2\n 0%", "  Lv.3\n MAX", "x3", "Points: 70" }, boxes.Select(b => b.text));
        // The selected weapon's box and the blue box get their own colours, and the other two are
        // white.
        Assert.Equal(new[] { Color.red, Color.white, Color.blue, Color.white }, boxes.Take(4).Select(b => b.color));
        Assert.Empty(Host.errors);
    }

    /// <summary>The HUD's weapon panel: PowerRed/PowerBlue/PowerGreen, each with a level texture and a
    /// number, and GUIlvlRed/GUIlvlBlue/GUIlvlGreen, each with an energy text.</summary>
    private static void WeaponPanel()
    {
        // Each colour gets a Power group (Level texture with four tier textures, Number with four
        // materials) and a GUIlvl group with an Energy text. The Find paths in the tests below
        // rely on these exact names.
        foreach (string colour in new[] { "Red", "Blue", "Green" })
        {
            var power = new GameObject("Power" + colour);
            var level = new GameObject("Level");
            level.AddComponent<GUITexture>();
            level.AddComponent<GUIweaponLevel>().textures = Enumerable.Range(1, 4).Select(i => new Texture2D { name = "lv" + i }).ToArray();
            level.transform.parent = power.transform;
            var number = new GameObject("Number");
            number.AddComponent<MeshRenderer>();
            number.AddComponent<PowerUpNumber>().materials = Enumerable.Range(1, 4).Select(i => new Material { name = "n" + i }).ToArray();
            number.transform.parent = power.transform;
            var web = new GameObject("GUIlvl" + colour);
            var energy = new GameObject("Energy");
            energy.AddComponent<GUIText>();
            energy.AddComponent<GUIweaponWebHUD>();
            energy.transform.parent = web.transform;
        }
    }

    [Fact]
    public void TheWeaponPanelShowsEachColoursLevelAndMarksTheSelectedOne()
    {
        DadosSys sys = Cockpit.Stage("Stage1", false);
        Cockpit.Ship();
        WeaponPanel();
        // Running 2.1 s first lets the stage finish starting before the levels change.
        Host.Run(2.1f);
        sys.SetRedLevel(300);
        sys.SetBlueLevel(250);
        // Pressing Weapon once moves the selection to Blue.
        Host.PressButton("Weapon");
        Host.Step();
        Assert.Equal(EnumWeaponType.Blue, sys.GetWeaponType());
        // Per colour: the name, level texture, number material, energy text, alpha and x scale.
        // Only the selected Blue gets alpha 0.5 and scale 1, while the others get 0.1 and 0.7.
        foreach (var c in new[] { ("Red", "lv3", "n3", "Energy: MAX", 0.1f, 0.7f), ("Blue", "lv2", "n2", "Energy: 50%", 0.5f, 1f), ("Green", "lv2", "n2", "Energy: 0%", 0.1f, 0.7f) })
        {
            GameObject level = GameObject.Find("Power" + c.Item1 + "/Level");
            Assert.Equal(c.Item2, level.GetComponent<GUITexture>().texture.name);
            Assert.Equal(c.Item5, level.GetComponent<GUITexture>().color.a);
            Assert.Equal(c.Item6, level.transform.localScale.x);
            Assert.Equal(c.Item3, GameObject.Find("Power" + c.Item1 + "/Number").renderer.sharedMaterial.name);
            Assert.Equal(c.Item4, GameObject.Find("GUIlvl" + c.Item1 + "/Energy").GetComponent<GUIText>().text);
        }
        Assert.Empty(Host.errors);
    }

    [Theory]
    [InlineData(PlayerShips.Battleray, "Green", 400, "lv4", "Energy: MAX")]
    [InlineData(PlayerShips.Bluebird, "Blue", 350, "lv3", "Energy: 50%")]
    [InlineData(PlayerShips.Battleray, "Blue", 300, "lv3", "Energy: MAX")]
    [InlineData(PlayerShips.Lasermark, "Red", 199, "lv1", "Energy: 99%")]
    public void TheLevelTiersAndTheShipsOwnColourSetTheDisplay(PlayerShips ship, string colour, int value, string texture, string text)
    {
        DadosSys sys = Cockpit.Stage("Stage1", false);
        sys.myShip = ship;
        WeaponPanel();
        Host.Step();
        if (colour == "Green") sys.SetGreenLevel(value);
        if (colour == "Blue") sys.SetBlueLevel(value);
        if (colour == "Red") sys.SetRedLevel(value);
        Host.Step();
        Assert.Equal(texture, GameObject.Find("Power" + colour + "/Level").GetComponent<GUITexture>().texture.name);
        Assert.Equal(text, GameObject.Find("GUIlvl" + colour + "/Energy").GetComponent<GUIText>().text);
    }

    [Theory]
    [InlineData(PlayerShips.Battleray, "face0")]
    [InlineData(PlayerShips.Bluebird, "face1")]
    [InlineData(PlayerShips.Lasermark, "face2")]
    public void ThePilotFaceIsTheChosenShipsPilot(PlayerShips ship, string face)
    {
        DadosSys sys = Cockpit.Stage("Stage1", false);
        sys.myShip = ship;
        var pilot = new GameObject("PilotFace");
        pilot.AddComponent<GUITexture>();
        // The faces face0 to face2 follow the ship order Battleray, Bluebird, Lasermark.
        pilot.AddComponent<GUIpilotFace>().textures = Enumerable.Range(0, 3).Select(i => new Texture2D { name = "face" + i }).ToArray();
        Host.Step();
        Assert.Equal(face, pilot.GetComponent<GUITexture>().texture.name);
        Assert.Empty(Host.errors);
    }

    private static string Quest()
    {
        // SingleOrDefault returns null when the counter drew nothing this frame and throws if it
        // drew twice.
        return Host.drawn.Where(d => d.owner is QuestCounter).Select(d => d.text).SingleOrDefault();
    }

    [Fact]
    public void TheQuestCounterCountsThenDropsTwoCapsulesUnderItsBanner()
    {
        Cockpit.Stage("Stage1", false);
        World.Prefab("_Itens/Capsule");
        QuestCounter counter = new GameObject("QuestCounter").AddComponent<QuestCounter>();
        // With an objective of 2, the third enemy is a kill past completion.
        counter.questObjective = 2;
        counter.dropDelay = 1;
        EnemyData[] enemies = Enumerable.Range(0, 3).Select(i =>
        {
            var enemy = new GameObject("QuestShip");
            enemy.tag = "enemy";
            // SetQuestCounter links each enemy to the counter, so GotHit with a lethal 10 counts
            // one point.
            enemy.AddComponent<SetQuestCounter>();
            EnemyData data = enemy.AddComponent<EnemyData>();
            data.hitPoints = data.resetHitPoints = 10;
            return data;
        }).ToArray();
        Host.Step();
        Assert.Equal("Quest: 0 / 2", Quest());
        enemies[0].GotHit(10);
        Host.Step();
        Assert.Equal("Quest: 1 / 2", Quest());
        enemies[1].GotHit(10);
        Host.Step();
        Assert.Equal("Quest Completed!", Quest());
        // One second after completion, the two capsules stand at x -15 and 15 at y 4 and z 92, and
        // the banner is still shown.
        Host.Run(1);
        var capsules = Host.SceneObjects().Where(go => go.name == "Capsule(Clone)").Select(go => go.transform.position).ToList();
        Assert.Equal(new[] { new Vector3(-15, 4, 92), new Vector3(15, 4, 92) }, capsules);
        Assert.Equal("Quest Completed!", Quest());
        // Three more seconds hide the banner.
        Host.Run(3);
        Assert.Null(Quest());
        // A point after completion drops nothing more.
        enemies[2].GotHit(10);
        Host.Run(1.1f);
        Assert.Equal(2, Host.SceneObjects().Count(go => go.name == "Capsule(Clone)"));
        Assert.Null(Quest());
        Assert.Empty(Host.errors);
    }
}
