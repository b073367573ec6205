// The start: what Unity's player does for the game's first scene, on the engine stand-in.
// It registers the prefabs the boot path loads, builds the StartLogo scene, builds StartWindow
// when LoadLevel asks for it, runs frames, and prints the log, each scene change and the menu.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        var fade = new GameObject("FadeIntro");
        fade.AddComponent<FadeIntro>().blackTexture = new Texture2D();
        Host.RegisterPrefab("FadeIntro", fade);
        var textBox = new GameObject("TextBox");
        textBox.AddComponent<GUIstageClear>();
        Host.RegisterPrefab("TextBox", textBox);
        Host.RegisterScene("StartLogo", () =>
        {
            var sistema = new GameObject("Sistema");
            sistema.AddComponent<DadosSys>();
            var music = new GameObject("IntroMusic");
            music.AddComponent<AudioSource>();
            music.transform.parent = sistema.transform;
            Stage("StartLogo");
        });
        Host.RegisterScene("StartWindow", () => Stage("StartWindow", typeof(GUIstartMenu), typeof(AudioSource)));

        Application.LoadLevel("StartLogo");
        string scene = "StartLogo";
        for (int frame = 0; frame < 400; frame++)
        {
            Host.Step();
            if (Application.loadedLevelName != scene)
            {
                scene = Application.loadedLevelName;
                Console.WriteLine("== scene " + scene + " at " + Time.time.ToString("F2") + " s of game time");
            }
        }
        Console.WriteLine("== start menu: " + string.Join(" | ", Host.Texts("Button")));
    }

    /// <summary>A scene's FaseDados with its level name and scripts, and its camera.</summary>
    private static void Stage(string levelName, params Type[] scripts)
    {
        var faseDados = new GameObject("FaseDados");
        faseDados.AddComponent<DadosLevel>().levelName = levelName;
        faseDados.AddComponent<LoadLevel>();
        foreach (Type t in scripts) faseDados.AddComponent(t);
        var camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.transform.parent = new GameObject("Cenario").transform;
    }
}
