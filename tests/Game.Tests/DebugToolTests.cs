/*
 * Tests the debug tools by driving them through simulated presses and frames. The debug button is
 * tried in two scenes, and the debug screen's buttons are pressed by position. The entity
 * inspector and setter components are also checked, and the FPS monitor is checked on a tall
 * screen. PressGui turns GUI coordinates into mouse input, and DebugScreen builds a fresh debug
 * screen before each button press.
 */
using System.Collections.Generic;
using Talvovik.EntitySystem;
using Talvovik.Mechanics;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Job 16: the debug screen, the debug button, the entity inspector tools and the FPS counter.</summary>
    public class DebugToolTests
    {
        /// <summary>A press on a GUI rectangle's point (GUI y runs down from the top).</summary>
        private static void PressGui(float x, float y)
        {
            // The press and the release each get their own frame, so the GUI sees a full click.
            // Screen.height - y flips GUI y, which runs down, into mouse y, which runs up.
            EngineHost.SetMouse(new Vector3(x, Screen.height - y, 0), true);
            EngineHost.RunFrame(Host.Frame);
            EngineHost.SetMouse(new Vector3(x, Screen.height - y, 0), false);
            EngineHost.RunFrame(Host.Frame);
        }

        private static void DebugScreen()
        {
            GameObject screen = new GameObject("DebugScreen");
            // The object is inactive while the component is added, so its style is set before the
            // object is activated.
            screen.active = false;
            screen.AddComponent<GalviliaDebugScreen>().style = new GUIStyle();
            screen.active = true;
            EngineHost.RunFrame(Host.Frame);
        }

        [Fact]
        public void TheDebugButtonOpensTheDebugScreenWhoseButtonsChangeCoinsProAndCleanTheSaves()
        {
            Host.StartGame();
            GameObject.Find("PersistentObject").GetComponent<SceneManager>().StartScene("MainScreenGameScene");
            GameObject camera = new GameObject("Main Camera");
            camera.AddComponent<Camera>();
            camera.AddComponent<GalviLiaDebug>();
            EngineHost.RunFrame(Host.Frame);
            SceneManager scenes = GameObject.Find("PersistentObject").GetComponent<SceneManager>();
            // In CreditsScene the button at (10, 10) does nothing and the level does not change.
            // After the switch to MainScreenGameScene, the same press opens DebugScene and the
            // main camera is gone.
            scenes.onSceneChanged("CreditsScene");
            PressGui(10, 10);
            Assert.Equal("MainScreenGameScene", Application.loadedLevelName);
            scenes.onSceneChanged("MainScreenGameScene");
            PressGui(10, 10);
            Assert.Equal("DebugScene", Application.loadedLevelName);
            Assert.Null(Camera.main);

            DebugScreen();
            Assert.Equal(0, Host.Stat("Purchased").Value);
            // Buttons are told apart only by their GUI y: 640 sets Purchased, 740 changes coins,
            // 850 goes back to the main screen, and 160 cleans the saves.
            PressGui(100, 640);
            Assert.Equal(1, Host.Stat("Purchased").Value);
            DebugScreen();
            PressGui(100, 740);
            Assert.Equal(5050, Host.Stat("Coins").Value);
            DebugScreen();
            PressGui(100, 850);
            Assert.Equal("MainScreenGameScene", Application.loadedLevelName);
            // Reloading the saved entities still gives 5050 coins, so the coins change was saved
            // by the time the 850 button returned to the main screen.
            LoadManager.LoadGameEntities();
            Assert.Equal(5050, Host.Stat("Coins").Value);

            DebugScreen();
            // Cleaning the saves brings back the start values of 50 coins and not purchased.
            // Translations and the achievement entities must still work afterwards, and kills must
            // still reach the totalkills leaderboard.
            PressGui(100, 160);
            Assert.Equal("MainScreenGameScene", Application.loadedLevelName);
            Assert.Equal(50, Host.Stat("Coins").Value);
            Assert.Equal(0, Host.Stat("Purchased").Value);
            Assert.Equal("Play", TextManager.GetTranslatedText("Play"));
            Assert.NotNull(EntitySystem.FindEntity("AchievementsHeroStats"));
            Host.Stat("Kills").Value = 9;
            Assert.Equal(9, AchievementTests.LastScore("grp.galvilia.totalkills"));
        }

        [Fact]
        public void TheInspectorToolsListTheTreeAndWriteAValueAndTheFpsCounterWidensATallScreen()
        {
            Host.StartGame();
            GameObject tools = new GameObject("Tools");
            EntitySystemDebug inspector = tools.AddComponent<EntitySystemDebug>();
            // The inspector and the setter both target the Value of the Purchased entity's IStat
            // as an int. The setter writes "1" into it on the first frame.
            inspector.EntityRootNodeName = "Purchased";
            inspector.ComponentName = "IStat";
            inspector.ComponentAttributeName = "Value";
            inspector.ComponentValueTypeOf = "int";
            inspector.RefreshEntitySystemDebug = true;
            EntitySystemSetUp setUp = tools.AddComponent<EntitySystemSetUp>();
            setUp.EntityName = "Purchased";
            setUp.ComponentTypeName = "IStat";
            setUp.ComponentValueName = "Value";
            setUp.Value = "1";
            setUp.ValueTypeOf = "int";
            setUp.UpdateEntitySystem = true;
            EngineHost.RunFrame(Host.Frame);
            Assert.Equal(new List<string> { "Purchased" }, inspector.EntitySystemTree);
            Assert.Equal(new List<string> { "BaseStat" }, inspector.EntityComponents);
            Assert.Equal(1, Host.Stat("Purchased").Value);
            // The value is read on a second refresh, so the check holds whichever of the two
            // components ran first in the earlier frame.
            inspector.RefreshEntitySystemDebug = true;
            EngineHost.RunFrame(Host.Frame);
            Assert.Equal("1", inspector.ComponentValue);

            int height = Screen.height;
            // The screen is set to a tall height for the FPS check, and the finally block restores
            // it so later tests keep the original height.
            Screen.height = 1136;
            try
            {
                GameObject camera = new GameObject("Main Camera");
                camera.AddComponent<Camera>();
                camera.AddComponent<FPSMonitor>();
                // 61 frames are run before the camera size and the target frame rate are checked.
                Host.RunFrames(61);
                Assert.Equal(23.5f, Camera.main.orthographicSize);
                Assert.Equal(60, Application.targetFrameRate);
            }
            finally
            {
                Screen.height = height;
            }
        }
    }
}
