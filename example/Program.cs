// The start: plays Unity's part and no more. It builds what the loader screen's scene would hold,
// then runs frames of 1/60 s until the main screen has loaded; the scripts do the rest.
using System;
using Talvovik.EntitySystem;
using Talvovik.Mechanics;
using UnityEngine;

public static class Program
{
    public static int Main()
    {
        EngineHost.Reset("LoaderScreen");
        Console.WriteLine("Scene loaded: " + Application.loadedLevelName);
        BuildLoaderScreen();
        new GameObject("LoadScreen").AddComponent<LoadScreenManager>();

        string scene = Application.loadedLevelName;
        for (int frame = 0; frame < 600 && scene != "MainScreenGameScene"; frame++)
        {
            EngineHost.RunFrame(1f / 60f);
            if (Application.loadedLevelName != scene)
            {
                scene = Application.loadedLevelName;
                Console.WriteLine("Scene loaded: " + scene);
            }
        }

        IEntity stats = EntitySystem.FindEntity("Stats");
        Console.WriteLine("Level: " + stats.FindChild("Level").Get<IStat>().Value);
        Console.WriteLine("Coins: " + stats.FindChild("Coins").Get<IStat>().Value);
        Console.WriteLine("Kills: " + stats.FindChild("Kills").Get<IStat>().Value);
        return scene == "MainScreenGameScene" ? 0 : 1;
    }

    /// <summary>The loader screen's main camera and PersistentObject, as the scene would hold them.</summary>
    public static void BuildLoaderScreen()
    {
        GameObject camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<InputManager>();

        GameObject persistent = new GameObject("PersistentObject");
        persistent.AddComponent<AudioSource>();
        MusicManager music = persistent.AddComponent<MusicManager>();
        foreach (string clip in new[] { "BSO 1", "BSO 2", "Level completed", "Game over" })
        {
            music.audioClipList.Add(new AudioClip { name = clip });
        }
        persistent.AddComponent<SceneManager>();
        persistent.AddComponent<GalviliaPurchase>();
        persistent.AddComponent<Analytics>();
        persistent.AddComponent<AnalyticsAndPluginsManager>();
    }
}
