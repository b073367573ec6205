// The menu screens (start menu and options, opening, ship and stage selection,
// HQ pages, trial screen, pause menu, stage-clear banner and warning box).
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds a menu scene from the helpers below, drives it through clicks, buttons, touches
/// and frame steps, and checks drawn texts, renderers, saved options or the loaded scene.
/// </summary>
public class MenuTests
{
    public MenuTests() { World.Reset(); }

    // ------------------------------------------------------------ host setups

    /// <summary>A scene's FaseDados with an AudioSource for the menu sounds, and three ship sounds.</summary>
    static GameObject Fase(string level, params Type[] scripts)
    {
        GameObject fase = World.FaseDados(level, scripts);
        fase.AddComponent<AudioSource>();
        var sounds = fase.GetComponent<ShipSounds>();
        // Only scenes given ShipSounds get the three clips, since other scenes have no such
        // component to fill.
        if (sounds) sounds.som = new[] { new AudioClip(), new AudioClip(), new AudioClip() };
        return fase;
    }

    /// <summary>An object at a path of names, its missing parents made on the way.</summary>
    static GameObject Obj(string path, params Type[] components)
    {
        // For "Images/ImagePage1Q1" the name is ImagePage1Q1, and its parent Images is found or
        // made recursively. A later "Images/ImagePage1Q2" then finds the same parent, so siblings
        // share it.
        int slash = path.LastIndexOf('/');
        var go = new GameObject(path.Substring(slash + 1));
        if (slash > 0) go.transform.parent = (GameObject.Find(path.Substring(0, slash)) ?? Obj(path.Substring(0, slash))).transform;
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    static Texture2D[] Textures(int n) { return Enumerable.Range(0, n).Select(i => new Texture2D()).ToArray(); }

    /// <summary>Sistema started in an earlier scene, with these network points.</summary>
    static DadosSys Sistema(float points, bool full = false)
    {
        // The step lets Sistema finish starting before the points are set, and the points are
        // split evenly between the two networks. For example, 999 gives 499.5 each.
        DadosSys sys = World.Sistema();
        sys.fullVersion = full;
        Host.Step();
        sys.SetFaceNum(points / 2);
        sys.SetTwitNum(points / 2);
        return sys;
    }

    /// <summary>Loads a scene the way LoadLevel does, built by the given setup.</summary>
    static void Enter(string scene, Action build)
    {
        // The scene is registered before the load, and two frames let its setup and first update
        // run.
        Host.RegisterScene(scene, build);
        Application.LoadLevel(scene);
        Host.Frames(2);
    }

    static void ClickToggle(int index)
    {
        // This clicks the centre of the index-th drawn Toggle and then steps, so the change is
        // drawn.
        Rect r = Host.drawn.Where(d => d.kind == "Toggle").ElementAt(index).rect;
        Host.Click((r.xMin + r.xMax) / 2, (r.yMin + r.yMax) / 2);
        Host.Step();
    }

    static void Opening()
    {
        GameObject fase = Fase("Opening");
        // Pages 1 and 2 get four text boxes and page 3 gets three. Each page gets two image
        // renderers under the shared Images object.
        for (int p = 1; p <= 3; p++)
        {
            for (int b = 1; b <= (p == 3 ? 3 : 4); b++) Obj("Page" + p + "/Page" + p + "Box" + b, typeof(TextMesh));
            Obj("Images/ImagePage" + p + "Q1", typeof(Renderer));
            Obj("Images/ImagePage" + p + "Q2", typeof(Renderer));
        }
        fase.AddComponent<GUIopening>().images = Textures(6);
    }

    /// <summary>
    /// A page counts as shown when its root exists and its first image renderer is enabled.
    /// </summary>
    static bool PageShown(int p) { return GameObject.Find("Page" + p) != null && GameObject.Find("Images/ImagePage" + p + "Q1").renderer.enabled; }

    static readonly string[] ships = { "battleray", "bluebird", "lasermark" };

    static void SelectShipScene()
    {
        GameObject fase = Fase("SelectShip", typeof(ShipSounds));
        foreach (string p in new[] { "FullLandford/Image", "FullMerien/Image", "FullBork/Image", "Ships/battleray-IV5/Modelo",
                                     "Ships/bluebird-TW7/Modelo", "Ships/lasermark-FC8/Modelo", "SelecionePiloto/Image" })
            Obj(p, typeof(Renderer));
        var gui = fase.AddComponent<GUIselectShip>();
        gui.merienShadow = new Texture2D();
        gui.borkShadow = new Texture2D();
        gui.boxText = Textures(2);
        ButtonSelectShip[] buttons = ships.Select(id => Obj("ButtonsWeb/" + id, typeof(GUITexture)).AddComponent<ButtonSelectShip>()).ToArray();
        // The buttons are linked in a cycle: battleray points to bluebird and lasermark, bluebird
        // to lasermark and battleray, and lasermark to battleray and bluebird.
        for (int i = 0; i < 3; i++)
        {
            buttons[i].myShipID = ships[i];
            buttons[i].imageColor = new Texture2D();
            buttons[i].imageBW = new Texture2D();
            buttons[i].optionA = buttons[(i + 1) % 3];
            buttons[i].optionB = buttons[(i + 2) % 3];
        }
    }

    /// <summary>The mobile ship buttons, battleray above, bluebird in the middle, lasermark below;
    /// placed at (-8, 0, 35) they stand 35 in front of the camera.</summary>
    static GameObject MobileButtons()
    {
        var root = new GameObject("ButtonsMobile");
        var script = root.AddComponent<ButtonSelectShipMobile>();
        script.textures = Textures(6);
        script.buttons = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            var b = new GameObject("Button" + ships[i]);
            b.AddComponent<Renderer>();
            b.AddComponent<Collider>().size = new Vector3(3, 3, 1);
            b.transform.parent = root.transform;
            // Offsets of (8, 4 - 4i, 0) from a root at (-8, 0, 35) place the buttons at world (0,
            // 4, 35), (0, 0, 35) and (0, -4, 35).
            b.transform.localPosition = new Vector3(8, 4 - 4 * i, 0);
            script.buttons[i] = b;
        }
        return root;
    }

    /// <summary>The pixel (origin bottom left) where the stand-in's 60-degree camera at the origin sees this point.</summary>
    static Vector2 Pixel(Vector3 world)
    {
        // The tangent of 30 degrees is half the view height at distance 1. For example, (0, 0, 35)
        // maps to the screen centre, and (0, -4, 35) to about 40% of the height.
        float h = (float)Math.Tan(Math.PI / 6), aspect = (float)Screen.width / Screen.height;
        return new Vector2((world.x / world.z / (h * aspect) + 1) / 2 * Screen.width, (world.y / world.z / h + 1) / 2 * Screen.height);
    }

    static void Touch(Vector3 world)
    {
        // The touch ends within one step and is then cleared, so later frames see no touch.
        Host.SetTouches(new Touch(Pixel(world), TouchPhase.Ended));
        Host.Step();
        Host.SetTouches();
    }

    static GUIhq Hq(int finalPage)
    {
        GameObject fase = Fase("HQ");
        foreach (string p in new[] { "Text/Text1", "Text/Text2" }) Obj(p, typeof(TextMesh));
        foreach (string p in new[] { "HQ/HQ1", "HQ/HQ2" }) Obj(p, typeof(Renderer));
        var hq = fase.AddComponent<GUIhq>();
        hq.nextStage = "Stage2";
        hq.firstPage = 1;
        hq.finalPage = finalPage;
        hq.imagesLand = Textures(9);
        hq.imagesMerien = Textures(9);
        hq.imagesBork = Textures(9);
        // Nine pages of images are given per pilot and two final images.
        hq.imagesFinal = Textures(2);
        return hq;
    }

    static Texture HqPanel() { return GameObject.Find("HQ/HQ1").renderer.material.mainTexture; }

    // ------------------------------------------------------------ start menu and options

    [Theory]
    [InlineData("START GAME", "Opening")]
    [InlineData("NETWORK POINTS", "RedesSociais")]
    [InlineData("CREDITS", "Credits")]
    public void StartMenuButtonsFadeAndLoadTheirSceneAfterTheLoadingBox(string button, string scene)
    {
        World.Sistema();
        Fase("StartWindow", typeof(GUIstartMenu));
        // At 1.4 s only the Loading box is drawn. By 1.6 s the five buttons are shown.
        Host.Run(1.4f);
        Assert.Contains("Loading...", Host.Texts("Box"));
        Assert.Empty(Host.Texts("Button"));
        Host.Run(0.2f);
        Assert.Equal(new[] { "QUIT", "START GAME", "NETWORK POINTS", "CREDITS", "Config" }, Host.Texts("Button"));
        Host.Click(button);
        Host.Step();
        Assert.True(((FadeIntro)GameObject.Find("FadeIntro").GetComponent(typeof(FadeIntro))).getBlackOn());
        // The chosen scene must not load within 1.9 s of the click but must load within a further
        // 0.3 s.
        Host.Run(1.9f);
        Assert.Equal("", Application.loadedLevelName);
        World.RunUntilScene(scene, 0.3f);
        Assert.Empty(Host.errors);
    }

    [Theory]
    [InlineData(RuntimePlatform.LinuxPlayer, true)]
    [InlineData(RuntimePlatform.Android, false)]
    public void QuitIsOfferedOffMobileAndAsksTheApplicationToQuit(RuntimePlatform platform, bool offered)
    {
        // The platform is set before Sistema starts. Android hides QUIT, and a desktop player
        // shows it, where clicking it requests a quit.
        Application.platform = platform;
        World.Sistema();
        Fase("StartWindow", typeof(GUIstartMenu));
        Host.Run(1.6f);
        Assert.Equal(offered, Host.Texts("Button").Contains("QUIT"));
        if (!offered) return;
        Host.Click("QUIT");
        Host.Step();
        Assert.True(Host.quitRequested);
    }

    [Fact]
    public void OptionsAreSavedAndAFreshDadosSysReadsThemOnTheNextRun()
    {
        DadosSys sys = World.Sistema();
        Fase("StartWindow", typeof(GUIstartMenu));
        Host.Run(1.6f);
        Host.Click("Config");
        Host.Run(0.1f);
        Assert.Contains("CONFIG", Host.Texts("Box"));
        // The first two toggles turn effects and music off, which the fresh DadosSys asserts
        // below.
        ClickToggle(0);
        ClickToggle(1);
        Host.Click("Portuguese");
        Host.Step();
        // The typed name goes into the focused field, and Confirmar then saves it; the menu comes
        // back in Portuguese.
        Host.Type("Ace");
        Host.Step();
        Host.Click("Confirmar");
        Host.Run(0.1f);
        Assert.Contains("INICIAR", Host.Texts("Button"));
        Assert.False(GameObject.Find("Sistema/IntroMusic").GetComponent<AudioSource>().enabled);
        Assert.Empty(Host.errors);

        // The saved prefs file is copied to a second path that is used after Host.Reset, so the
        // new DadosSys starts from what this run saved. The copy is deleted once it has been read.
        string next = PlayerPrefs.path + ".next";
        File.Copy(PlayerPrefs.path, next, true);
        Host.Reset();
        PlayerPrefs.path = next;
        sys = World.Sistema();
        Host.Step();
        File.Delete(next);
        Assert.False(sys.IsFxOn());
        Assert.False(sys.IsMusicOn());
        Assert.Equal(EnumLanguage.portugueseBRAZIL, sys.GetLanguage());
        Assert.Equal("Ace", sys.GetUserName());
    }

    // ------------------------------------------------------------ opening

    [Fact]
    public void OpeningPagesFollowWithNextAndTheLastLoadsSelectShip()
    {
        World.Sistema();
        Opening();
        // The first page is expected after 2.1 s, and each NEXT needs up to 4.1 s to bring in the
        // following page and hide the previous one.
        Host.Run(2.1f);
        Assert.True(PageShown(1));
        Assert.StartsWith("In the 31st century", GameObject.Find("Page1/Page1Box1").GetComponent<TextMesh>().text);
        for (int p = 2; p <= 3; p++)
        {
            Host.Click("NEXT");
            Host.Run(4.1f);
            Assert.True(PageShown(p));
            Assert.False(PageShown(p - 1));
        }
        // NEXT on the last page loads SelectShip within 2.1 s.
        Host.Click("NEXT");
        Host.Step();
        World.RunUntilScene("SelectShip", 2.1f);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void OpeningSkipIsIgnoredForTwoSecondsThenLoadsSelectShip()
    {
        World.Sistema();
        Opening();
        Host.Run(1);
        // A SKIP at 1 s changes nothing even 3 s later. A second SKIP loads SelectShip.
        Host.Click("SKIP");
        Host.Run(3);
        Assert.Equal("", Application.loadedLevelName);
        Host.Click("SKIP");
        Host.Step();
        World.RunUntilScene("SelectShip", 2.1f);
    }

    // ------------------------------------------------------------ ship and stage selection

    [Fact]
    public void PickingBluebirdAndAStageLoadsTheStageWithBluebirdsWeapons()
    {
        // The 1000 points are enough for bluebird (999 isn't, per the theory below), and
        // permission 2 unlocks Stage2 but not Stage3.
        DadosSys sys = Sistema(1000);
        sys.SetLevelPermission(2);
        Enter("SelectShip", SelectShipScene);
        GameObject.Find("ButtonsWeb/bluebird").SendMessage("OnMouseDown");
        Host.Step();
        Assert.True(GameObject.Find("FullMerien/Image").renderer.enabled);
        Assert.False(GameObject.Find("FullLandford/Image").renderer.enabled);
        Assert.Contains(Host.Texts("Box"), t => t.StartsWith("STARSHIP: BLUEBIRD"));
        Host.Click("SELECT");
        Host.Run(0.3f);
        Assert.Equal(new[] { "Tutorial", "Stage1", "Stage2" }, Host.Texts("Button"));
        Assert.Contains("Stage3 locked", Host.Texts("Box"));
        Host.Click("Stage2");
        Host.Step();
        World.RunUntilScene("Stage2", 2.1f);
        Assert.Equal("bluebird", sys.GetPlayerShip());
        Assert.Equal(EnumWeaponType.Blue, sys.GetWeaponType());
        // Bluebird's levels are green 100, blue 200 and red 100, with Blue selected.
        Assert.Equal(new[] { 100, 200, 100 }, new[] { sys.GetGreenLevel(), sys.GetBlueLevel(), sys.GetRedLevel() });
        Assert.Empty(Host.errors);
    }

    [Theory]
    [InlineData("bluebird", 999, false, false)]
    [InlineData("lasermark", 1999, false, false)]
    [InlineData("lasermark", 2000, false, true)]
    [InlineData("lasermark", 2, true, true)]
    public void ShipsUnlockByNetworkPointsInTheTrialAndALockedOneShowsTheWarning(string ship, float points, bool full, bool unlocked)
    {
        Sistema(points, full);
        Enter("SelectShip", SelectShipScene);
        var gui = (GUIselectShip)GameObject.Find("FaseDados").GetComponent(typeof(GUIselectShip));
        Texture shadow = ship == "bluebird" ? gui.merienShadow : gui.borkShadow;
        Assert.Equal(!unlocked, GameObject.Find(ship == "bluebird" ? "FullMerien/Image" : "FullBork/Image").renderer.material.mainTexture == shadow);
        GameObject.Find("ButtonsWeb/" + ship).SendMessage("OnMouseDown");
        Host.Step();
        Host.Click("SELECT");
        Host.Run(0.3f);
        Assert.Equal(unlocked, Host.Texts("Button").Contains("Tutorial"));
        Assert.Equal(!unlocked, Host.Texts("Button").Contains("Ship unavaliable!\nInsufficient Network Points!"));
        if (unlocked) return;
        // Clicking the warning dismisses it, and the screen returns to EXIT and SELECT.
        Host.Click("Ship unavaliable!\nInsufficient Network Points!");
        Host.Frames(2);
        Assert.Equal(new[] { "EXIT", "SELECT" }, Host.Texts("Button"));
    }

    [Fact]
    public void ExitGoesBackToStartWindow()
    {
        Sistema(2);
        Enter("SelectShip", SelectShipScene);
        Host.Click("EXIT");
        Host.Step();
        World.RunUntilScene("StartWindow", 2.1f);
    }

    [Fact]
    public void OnMobileTheButtonsMobilePrefabPicksTheShipByTouchUntilSelect()
    {
        // The ButtonsMobile prefab is registered before the scene loads, and on the mobile version
        // the web buttons are not present.
        DadosSys sys = Sistema(1000);
        sys.mobileVersion = true;
        Host.RegisterPrefab("ButtonsMobile", MobileButtons());
        Enter("SelectShip", SelectShipScene);
        Assert.Null(GameObject.Find("ButtonsWeb"));
        Assert.Equal("battleray", sys.GetPlayerShip());
        // (0, 0, 35) is the middle button, which selects bluebird.
        Touch(new Vector3(0, 0, 35));
        Assert.Equal("bluebird", sys.GetPlayerShip());
        Assert.True(GameObject.Find("FullMerien/Image").renderer.enabled);
        Host.Click("SELECT");
        Host.Run(0.3f);
        Assert.Equal(EnumWeaponType.Blue, sys.GetWeaponType());
        Assert.Contains("Tutorial", Host.Texts("Button"));
        // After SELECT, a touch on the lasermark button at (0, -4, 35) leaves bluebird chosen.
        Touch(new Vector3(0, -4, 35));
        Assert.Equal("bluebird", sys.GetPlayerShip());
        Assert.Empty(Host.errors);
    }

    // ------------------------------------------------------------ HQ pages

    [Fact]
    public void HqPagesFollowWithNextAndTheLastLoadsNextStage()
    {
        Sistema(2);
        GUIhq hq = null;
        // The GUIhq is captured when the scene builds, so its image arrays can be compared.
        Enter("HQ", () => hq = Hq(2));
        Host.Run(2.1f);
        Assert.Same(hq.imagesLand[0], HqPanel());
        Host.Click("NEXT");
        Host.Run(4.1f);
        // With final page 2, one NEXT shows page 3 of imagesLand (index 2) while the scene is
        // still HQ; the next NEXT loads Stage2.
        Assert.Same(hq.imagesLand[2], HqPanel());
        Assert.Equal("HQ", Application.loadedLevelName);
        Host.Click("NEXT");
        Host.Step();
        World.RunUntilScene("Stage2", 2.1f);
        Assert.Empty(Host.errors);
    }

    [Theory]
    [InlineData("battleray", EnumLanguage.portugueseBRAZIL, "SAIR", "Dez anos atrás")]
    [InlineData("bluebird", EnumLanguage.englishUSA, "SKIP", "After a failure")]
    [InlineData("lasermark", EnumLanguage.portugueseBRAZIL, "SKIP", "A vida de um zamoriano")]
    public void HqShowsTheChosenShipsPagesInTheLanguageAndSkipLoadsNextStage(string ship, EnumLanguage language, string skip, string caption)
    {
        DadosSys sys = Sistema(2);
        sys.SetPlayerShip(ship);
        sys.SetLanguage(language);
        GUIhq hq = null;
        Enter("HQ", () => hq = Hq(6));
        Host.Run(2.1f);
        Assert.StartsWith(caption, GameObject.Find("Text/Text1").GetComponent<TextMesh>().text);
        // The first panel comes from the chosen ship's image array: battleray uses imagesLand,
        // bluebird imagesMerien and lasermark imagesBork. The skip button is labelled SAIR on the
        // battleray row and SKIP on the other two.
        Assert.Same((ship == "battleray" ? hq.imagesLand : ship == "bluebird" ? hq.imagesMerien : hq.imagesBork)[0], HqPanel());
        Host.Click(skip);
        Host.Step();
        World.RunUntilScene("Stage2", 2.1f);
    }

    // ------------------------------------------------------------ trial screen

    [Fact]
    public void TrialScreenExitFadesAndLoadsStartWindow()
    {
        World.Sistema();
        Fase("BuyNow", typeof(GUIbuyNow));
        Host.Step();
        Assert.Contains("   FULL VERSION", Host.Texts("Box"));
        Host.Click("Exit");
        Host.Step();
        // Exit starts the fade to black first, and StartWindow loads within 2.1 s.
        Assert.True(((FadeIntro)GameObject.Find("FadeIntro").GetComponent(typeof(FadeIntro))).getBlackOn());
        World.RunUntilScene("StartWindow", 2.1f);
        Assert.Empty(Host.errors);
    }

    // ------------------------------------------------------------ pause, banners

    [Fact]
    public void PauseStopsTimeAndContinueResumes()
    {
        World.Sistema();
        Fase("Stage1", typeof(GUIpausa));
        Host.Run(2.1f);
        // Pressing Pause at 2.1 s freezes time and shows three buttons. CONTINUE restores a time
        // scale of 1 and removes them.
        Host.PressButton("Pause");
        Host.Step();
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(new[] { "CONTINUE", "TRY AGAIN", "GIVE UP" }, Host.Texts("Button"));
        Host.Click("CONTINUE");
        Host.Frames(2);
        Assert.Equal(1, Time.timeScale);
        Assert.Empty(Host.Texts("Button"));
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void PauseIsLockedWhileTheFadeInHoldsThePauseLock()
    {
        World.Sistema();
        Fase("Stage1", typeof(GUIpausa));
        // At 1.9 s the fade-in still holds the pause lock, so time keeps running.
        Host.Run(1.9f);
        Host.PressButton("Pause");
        Host.Step();
        Assert.Equal(1, Time.timeScale);
    }

    [Theory]
    [InlineData("Stage1", "TRY AGAIN", "Stage1")]
    [InlineData("Stage1", "GIVE UP", "Recordes")]
    [InlineData("Tutorial", "RESTART", "Tutorial")]
    [InlineData("Tutorial", "START SCREEN", "StartWindow")]
    public void PauseMenuButtonsLeaveTheLevel(string level, string button, string loaded)
    {
        World.Sistema();
        Fase(level, typeof(GUIpausa));
        Host.Run(2.1f);
        Host.PressButton("Pause");
        Host.Step();
        Host.Click(button);
        Host.Step();
        Assert.Equal(loaded, Application.loadedLevelName);
        Assert.Equal(1, Time.timeScale);
    }

    [Theory]
    [InlineData(EnumLanguage.englishUSA, "MISSION COMPLETED!")]
    [InlineData(EnumLanguage.portugueseBRAZIL, "MISSÃO COMPLETA!")]
    public void StageClearShowsTheBannerInTheLanguageThenFadesAndLoadsTheNextScene(EnumLanguage language, string message)
    {
        DadosSys sys = World.Sistema();
        GameObject fase = Fase("Stage1");
        Host.Step();
        sys.SetLanguage(language);
        var load = (LoadLevel)fase.GetComponent(typeof(LoadLevel));
        // StageClear is run as a coroutine on the scene's LoadLevel. The banner is shown at 2.1 s,
        // no scene has loaded by 5.9 s, and HQ has loaded by 6.2 s.
        load.StartCoroutine(load.StageClear("HQ"));
        Host.Run(2.1f);
        Assert.Contains(message, Host.Texts("Box"));
        Host.Run(3.8f);
        Assert.Equal("", Application.loadedLevelName);
        World.RunUntilScene("HQ", 0.3f);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void WarningShowsItsMessageUntilClicked()
    {
        // The message is drawn as a clickable button. Clicking it removes the Warning object
        // within two frames.
        new GameObject("Warning").AddComponent<GUIwarning>().SetMessage("Server offline");
        Host.Frames(2);
        Assert.Equal(new[] { "Server offline" }, Host.Texts("Button"));
        Host.Click("Server offline");
        Host.Frames(2);
        Assert.Null(GameObject.Find("Warning"));
        Assert.Empty(Host.Texts("Button"));
        Assert.Empty(Host.errors);
    }
}
