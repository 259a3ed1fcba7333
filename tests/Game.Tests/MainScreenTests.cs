/*
 * Builds the main screen's object tree by hand, runs one frame so MainStageScreen and the buttons
 * start, and then reads the counters and text meshes. Taps on the music and effects toggles must
 * change the persistent object's audio and the stats, and Host.StartGame(keepSaves: true) shows
 * that each setting survives a restart on its own.
 */
using Talvovik.Mechanics;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Job 2: the main screen and its sound options.</summary>
    public class MainScreenTests
    {
        /// <summary>
        /// Adds a named child with a UICounter under the parent.
        /// </summary>
        private static GameObject Counter(GameObject parent, string name)
        {
            GameObject counter = StageScene.Child(parent, name);
            counter.AddComponent<UICounter>();
            return counter;
        }

        private static void BuildMainScreen()
        {
            new GameObject("Title").AddComponent<MeshRenderer>();
            new GameObject("KillsImage").AddComponent<MeshRenderer>();
            GameObject play = new GameObject("PlayButton");
            Counter(play, "StageText");
            Counter(play, "StageTextBack");
            foreach (string text in new[] { "LevelText", "PlayText", "LevelTextBack", "PlayTextBack" }) StageScene.Child(play, text).AddComponent<TextMesh>();
            Counter(new GameObject("Coins"), "CoinsText");
            Counter(GameObject.Find("Coins"), "CoinsTextShadow");
            Counter(new GameObject("Kills"), "KillsText");
            Counter(GameObject.Find("Kills"), "KillsTextShadow");
            // The music and effects toggles sit at (10, 10) and (-10, 10), the points that the
            // tests tap.
            Host.Button("MusicButton", new Vector3(10, 10, 0), typeof(MusicOptionButtonBehaviour));
            Host.Button("FXButton", new Vector3(-10, 10, 0), typeof(FXOptionButtonBehaviour));
            GameObject screen = new GameObject("MainStageScreen");
            screen.AddComponent<MeshRenderer>();
            screen.AddComponent<MainStageScreen>();
            EngineHost.RunFrame(Host.Frame);
        }

        [Fact]
        public void TheMainScreenShowsLevelCoinsAndKillsAndTheSoundTogglesSwitchAndSaveTheirSetting()
        {
            Host.StartGame();
            Host.Stat("Level").Value = 4;
            Host.Stat("Kills").Value = 33;
            BuildMainScreen();
            // A saved Level of 4 shows as 5, the stage that the play button starts.
            Assert.Equal(5, GameObject.Find("PlayButton").transform.FindChild("StageText").GetComponent<UICounter>().Value);
            Assert.Equal("LVL", GameObject.Find("PlayButton").transform.FindChild("LevelText").GetComponent<TextMesh>().text);
            // A fresh start with cleared saves shows 50 coins.
            Assert.Equal(50, GameObject.Find("Coins").transform.FindChild("CoinsTextShadow").GetComponent<UICounter>().Value);
            // Kills are read from the text mesh, the 33 set above.
            Assert.Equal("33", GameObject.Find("Kills").transform.FindChild("KillsText").GetComponent<TextMesh>().text);

            // Muting music stops the persistent AudioSource but leaves the effects volume at 1 and
            // SFXEnabled at 1.
            Host.Tap(new Vector3(10, 10, 0));
            Assert.False(GameObject.Find("PersistentObject").GetComponent<MusicManager>().enabledMusic);
            Assert.False(GameObject.Find("PersistentObject").GetComponent<AudioSource>().isPlaying);
            Assert.Equal(1f, SoundPlayer.AudioVolume);
            Assert.Equal(1, Host.Stat("SFXEnabled").Value);

            // Saves are kept, so music is already silent before the main screen is rebuilt, and
            // MusicEnabled reads 0.
            Host.StartGame(keepSaves: true);
            Assert.False(GameObject.Find("PersistentObject").GetComponent<AudioSource>().isPlaying);
            BuildMainScreen();
            Assert.Equal(0, Host.Stat("MusicEnabled").Value);
            Assert.Equal(1f, SoundPlayer.AudioVolume);
        }

        [Fact]
        public void SoundEffectsOffLeaveTheMusicOnAfterARestart()
        {
            Host.StartGame();
            BuildMainScreen();
            // Turning effects off sets the SoundPlayer volume to 0.
            Host.Tap(new Vector3(-10, 10, 0));
            Assert.Equal(0f, SoundPlayer.AudioVolume);

            // After a restart, effects stay off while music keeps playing, so the two settings are
            // stored apart.
            Host.StartGame(keepSaves: true);
            Assert.Equal(0f, SoundPlayer.AudioVolume);
            Assert.True(GameObject.Find("PersistentObject").GetComponent<AudioSource>().isPlaying);
            Assert.Equal(1, Host.Stat("MusicEnabled").Value);
        }
    }
}
