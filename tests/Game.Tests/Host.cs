using System;
using System.Collections.Generic;
using Talvovik.EntitySystem;
using Talvovik.Mechanics;
using UnityEngine;

namespace Game.Tests
{
    /// <summary>Plays Unity's part for the tests: the loader screen's objects, frames and touches.</summary>
    public static class Host
    {
        public const float Frame = 1f / 60f;

        /// <summary>A fresh process state, saves kept if asked, then the loader screen's objects of the example and one frame, so every Start has run.</summary>
        public static void StartGame(bool keepSaves = false)
        {
            EngineHost.Reset("LoaderScreen");
            if (!keepSaves) PlayerPrefs.DeleteAll();
            FlurryAndroid.loggedEvents.Clear();
            FlurryAndroid.displayedAds.Clear();
            IABAndroid.AnswerPaidForTest(false);
            BrareRix.Systems.StagePlay.onStageEnd = null;

            Program.BuildLoaderScreen();
            EngineHost.RunFrame(Frame);
        }

        public static IEntity Stats { get { return EntitySystem.FindEntity("Stats"); } }

        public static IStat Stat(string name) { return Stats.FindChild(name).Get<IStat>(); }

        /// <summary>A scene's main camera with the InputManager, ten units in front of the play plane.</summary>
        public static GameObject TouchCamera(float orthographicSize = 5f)
        {
            GameObject camera = new GameObject("Main Camera");
            camera.AddComponent<Camera>().orthographicSize = orthographicSize;
            camera.AddComponent<InputManager>();
            camera.transform.position = new Vector3(0, 0, -10);
            return camera;
        }

        /// <summary>An object with a box collider and an InputBehaviour, then the scripts given, in order.</summary>
        public static GameObject Button(string name, Vector3 position, params Type[] scripts)
        {
            GameObject button = new GameObject(name);
            button.transform.position = position;
            button.AddComponent<BoxCollider>();
            button.AddComponent<MeshRenderer>();
            button.AddComponent<AudioSource>();
            button.AddComponent<SoundPlayer>();
            button.AddComponent<InputBehaviour>();
            foreach (Type script in scripts) button.AddComponent(script);
            return button;
        }

        /// <summary>The screen point over a world point, for the main camera.</summary>
        public static Vector3 ScreenPoint(Vector3 world)
        {
            Camera camera = Camera.main;
            float aspect = (float)Screen.width / Screen.height;
            Vector3 eye = camera.transform.position;
            return new Vector3(
                ((world.x - eye.x) / (camera.orthographicSize * aspect) + 1f) / 2f * Screen.width,
                ((world.y - eye.y) / camera.orthographicSize + 1f) / 2f * Screen.height, 0f);
        }

        /// <summary>A press and a release over a world point, a frame each.</summary>
        public static void Tap(Vector3 world)
        {
            Vector3 screen = ScreenPoint(world);
            EngineHost.SetMouse(screen, true);
            EngineHost.RunFrame(Frame);
            EngineHost.SetMouse(screen, false);
            EngineHost.RunFrame(Frame);
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++) EngineHost.RunFrame(Frame);
        }
    }
}
