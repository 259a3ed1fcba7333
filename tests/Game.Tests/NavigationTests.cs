/*
 * Checks that each menu button, tapped on a freshly built button that carries its behaviour
 * script, loads the expected scene, and that the exit button and the back key each raise the
 * ended-session counter. TapButton is the shared step: it makes sure a main camera exists, places
 * a button at the origin, runs one frame, taps the origin and returns the scene loaded after the
 * tap. Each test carries game state from one tap to the next, such as the stored level and the
 * last stage result.
 */
using System;
using BrareRix.Systems;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Job 3: moving between the screens.</summary>
    public class NavigationTests
    {
        private static string TapButton(Type script)
        {
            // TouchCamera is called only while Camera.main is null, so later taps in the same test
            // reuse the first camera.
            if (Camera.main == null) Host.TouchCamera();
            Host.Button("Button", Vector3.zero, script);
            EngineHost.RunFrame(Host.Frame);
            Host.Tap(Vector3.zero);
            return Application.loadedLevelName;
        }

        [Fact]
        public void EachButtonLeadsToItsScreen()
        {
            Host.StartGame();
            Assert.Equal("GameSceneWithBrareRix", TapButton(typeof(PlayButtonBehaviour)));
            // At stored level 5, the same play button that led straight into the stage now leads
            // to the power-up selection screen.
            Host.Stat("Level").Value = 5;
            Assert.Equal("PowerUpSelectionScene", TapButton(typeof(PlayButtonBehaviour)));
            Assert.Equal("InformationScene", TapButton(typeof(InformationButtonBehaviour)));
            Assert.Equal("MainScreenGameScene", TapButton(typeof(InformationBackMainMenuButtonBehaviour)));
            Assert.Equal("CreditsScene", TapButton(typeof(CreditsButtonBehaviour)));
            Assert.Equal("AchievementsScene", TapButton(typeof(GameCenterOptionButtonBehaviour)));
            Assert.Equal("GameSceneWithBrareRix", TapButton(typeof(SelectionScreenPlayButtonBehaviour)));
            Assert.Equal("MainScreenGameScene", TapButton(typeof(GameOverButtonBehaviour)));

            // The next-level button is checked after a won result, and the expected scene is then
            // the selection screen.
            StagePlay.gameResult = StagePlay.GAME_RESULTS.WIN;
            Assert.Equal("PowerUpSelectionScene", TapButton(typeof(NextLevelButtonBehaviour)));

            new GameObject("Escape").AddComponent<GoToMainMenuEscapeKeyBehaviour>();
            EngineHost.SetKeyDown(KeyCode.Escape);
            Host.RunFrames(2);
            Assert.Equal("MainScreenGameScene", Application.loadedLevelName);
        }

        [Fact]
        public void TheExitButtonAndTheBackKeyQuitTheApplication()
        {
            Host.StartGame();
            // endedSessions is static and keeps counting across tests, so only the rise from this
            // reading is asserted: one for the exit button and two after the back key.
            int ended = FlurryAndroid.endedSessions;
            TapButton(typeof(ExitButtonBehaviour));
            Assert.Equal(ended + 1, FlurryAndroid.endedSessions);

            new GameObject("Back").AddComponent<ExitButtonBackBehaviour>();
            EngineHost.SetKeyDown(KeyCode.Escape);
            EngineHost.RunFrame(Host.Frame);
            Assert.Equal(ended + 2, FlurryAndroid.endedSessions);
        }
    }
}
