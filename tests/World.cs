// Host setups shared by the tests: the scene objects the scripts look up by name, as Unity's
// scenes hold them, on a fresh engine stand-in with its own PlayerPrefs file.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class World
{
    /// <summary>A new world: empty scene, the boot prefabs registered, PlayerPrefs empty.</summary>
    public static void Reset()
    {
        Host.Reset();
        Host.echoLog = false;
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "unity-stand-in-tests.prefs");
        PlayerPrefs.DeleteAll();
        Prefab("FadeIntro", typeof(FadeIntro));
        Prefab("TextBox", typeof(GUIstageClear));
    }

    /// <summary>A prefab for Resources.Load(path), named after the path's last part.</summary>
    public static GameObject Prefab(string path, params Type[] scripts)
    {
        var go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
        foreach (Type t in scripts) go.AddComponent(t);
        Host.RegisterPrefab(path, go);
        return go;
    }

    /// <summary>"Sistema" with DadosSys and its IntroMusic child, as the StartLogo scene has it.</summary>
    public static DadosSys Sistema()
    {
        var sistema = new GameObject("Sistema");
        var sys = sistema.AddComponent<DadosSys>();
        var music = new GameObject("IntroMusic");
        music.AddComponent<AudioSource>();
        music.transform.parent = sistema.transform;
        return sys;
    }

    /// <summary>A scene's FaseDados (DadosLevel, LoadLevel and the given scripts) and its camera.</summary>
    public static GameObject FaseDados(string levelName, params Type[] scripts)
    {
        var faseDados = new GameObject("FaseDados");
        faseDados.AddComponent<DadosLevel>().levelName = levelName;
        faseDados.AddComponent<LoadLevel>();
        foreach (Type t in scripts) faseDados.AddComponent(t);
        var camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.transform.parent = new GameObject("Cenario").transform;
        return faseDados;
    }

    /// <summary>Runs frames until the scene changes to the given one; fails after the seconds.</summary>
    public static void RunUntilScene(string scene, float seconds)
    {
        Assert.True(Host.RunUntil(() => Application.loadedLevelName == scene, seconds), "still in " + Application.loadedLevelName + ", not " + scene);
    }
}
