// Boot and game state (DadosSys, DadosLevel, LoadLevel, FadeIntro).
using UnityEngine;
using Xunit;

public class BootTests
{
    /// <summary>
    /// xUnit makes a new instance for every test, so the world is reset before each one.
    /// </summary>
    public BootTests() { World.Reset(); }

    [Fact]
    public void StartLogoShowsTheLogoFadesAndLoadsStartWindowAfterAboutFourSeconds()
    {
        Host.RegisterScene("StartWindow", () => World.FaseDados("StartWindow", typeof(GUIstartMenu)));
        DadosSys sys = World.Sistema();
        World.FaseDados("StartLogo");
        Host.Run(2.5f);
        var fade = (FadeIntro)GameObject.Find("FadeIntro").GetComponent(typeof(FadeIntro));
        Assert.True(fade.getBlackOn());
        Assert.Equal("", Application.loadedLevelName);
        Host.Run(1.4f);
        Assert.Equal("", Application.loadedLevelName);
        // Expects StartWindow within a further 0.3 seconds, so the switch falls after 3.9 and near
        // 4.2 seconds of play.
        World.RunUntilScene("StartWindow", 0.3f);
        Host.Run(2);
        Assert.True(sys);
        Assert.Equal("StartWindow", sys.GetLevel());
        Assert.Contains("START GAME", Host.Texts("Button"));
        Assert.Empty(Host.errors);
    }

    /// <summary>
    /// Rows sit either side of a threshold: Stage4 opens from 500 points and Stage5 from 1500,
    /// while 2000 still sends a Stage6 request to Recordes and Stage3 opens with only 2.
    /// </summary>
    [Theory]
    [InlineData("Stage4", 499, "Recordes")]
    [InlineData("Stage4", 500, "Stage4")]
    [InlineData("Stage5", 1499, "Recordes")]
    [InlineData("Stage5", 1500, "Stage5")]
    [InlineData("Stage6", 2000, "Recordes")]
    [InlineData("Stage3", 2, "Stage3")]
    public void TheTrialGatesStagesByNetworkPoints(string stage, float points, string loaded)
    {
        DadosSys sys = World.Sistema();
        GameObject faseDados = World.FaseDados("Stage1");
        Host.Frames(2);
        // The two counters together hold the row's figure, for example 249.5 + 249.5 = 499.
        sys.SetFaceNum(points / 2);
        sys.SetTwitNum(points / 2);
        ((LoadLevel)faseDados.GetComponent(typeof(LoadLevel))).goNext(stage);
        Assert.Equal(loaded, Application.loadedLevelName);
    }

    [Fact]
    public void TheFullVersionOpensStage6()
    {
        DadosSys sys = World.Sistema();
        // With this flag set, Stage6 loads with no points at all.
        sys.fullVersion = true;
        GameObject faseDados = World.FaseDados("Stage1");
        Host.Frames(2);
        ((LoadLevel)faseDados.GetComponent(typeof(LoadLevel))).goNext("Stage6");
        Assert.Equal("Stage6", Application.loadedLevelName);
    }

    [Fact]
    public void EnteringAStageRaisesTheLevelPermissionAndNeverLowersIt()
    {
        DadosSys sys = World.Sistema();
        Host.RegisterScene("Stage3", () => World.FaseDados("Stage3"));
        Host.RegisterScene("Stage2", () => World.FaseDados("Stage2"));
        World.FaseDados("Stage1");
        Host.Frames(2);
        Assert.Equal(1, sys.GetLevelPermission());
        Application.LoadLevel("Stage3");
        Host.Frames(2);
        Assert.Equal(3, sys.GetLevelPermission());
        Application.LoadLevel("Stage2");
        Host.Frames(2);
        // Going back to Stage2 leaves the permission at 3, both in the system object and in the
        // saved levelPermission.
        Assert.Equal(3, sys.GetLevelPermission());
        Assert.Equal(3, PlayerPrefs.GetInt("levelPermission"));
    }

    [Fact]
    public void ResetSystemReadsTheSavedSettingsBack()
    {
        PlayerPrefs.SetInt("levelPermission", 4);
        PlayerPrefs.SetString("userName", "Ace");
        PlayerPrefs.SetInt("fxOn", 0);
        PlayerPrefs.SetInt("musicOn", 0);
        // Saved language 1 reads back as portugueseBRAZIL; lives are not among the saved settings
        // and start at 3.
        PlayerPrefs.SetInt("language", 1);
        DadosSys sys = World.Sistema();
        World.FaseDados("StartWindow");
        Host.Frames(2);
        Assert.Equal(4, sys.GetLevelPermission());
        Assert.Equal("Ace", sys.GetUserName());
        Assert.False(sys.IsFxOn());
        Assert.False(sys.IsMusicOn());
        Assert.Equal(EnumLanguage.portugueseBRAZIL, sys.GetLanguage());
        Assert.Equal(3, sys.GetLives());
    }

    [Fact]
    public void ReTryRestartsTheLevelWithFreshLivesAndPoints()
    {
        DadosSys sys = World.Sistema();
        Host.RegisterScene("Stage2", () => World.FaseDados("Stage2"));
        GameObject faseDados = World.FaseDados("Stage2");
        Host.Frames(2);
        sys.SetLives(0);
        // Both the spent lives and the earned points must be reset by ReTry.
        sys.AddPontos(900);
        ((LoadLevel)faseDados.GetComponent(typeof(LoadLevel))).ReTry();
        Assert.Equal("Stage2", Application.loadedLevelName);
        Assert.Equal(3, sys.GetLives());
        Assert.Equal(0, sys.GetPontos());
    }

    [Fact]
    public void EscapeQuits()
    {
        World.Sistema();
        World.FaseDados("Stage1");
        Host.Frames(2);
        Host.PressKey(KeyCode.Escape);
        Host.Step();
        Assert.True(Host.quitRequested);
    }
}
