/*
 * Checks what a game start loads and how saved progress comes back. It covers default stats,
 * prices, texts, achievements and audio, and the timed move from the load screen to the main
 * screen. Other tests walk every level config and a sample of stored levels, save stats to
 * PlayerPrefs and load them again, and feed a hand-written save without a version to start-up so
 * that VersionUpdater brings it up to date. The last test writes its save before calling
 * Host.StartGame(keepSaves: true), so start-up reads that save.
 */
using System.Collections.Generic;
using BrareRix.Achievement;
using BrareRix.Classes;
using BrareRix.Components;
using BrareRix.Systems;
using Talvovik.EntitySystem;
using Talvovik.IO;
using Talvovik.Mechanics;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Job 1: start-up, and the game data it loads.</summary>
    public class StartUpTests
    {
        [Fact]
        public void StartUpLoadsDataAndProgressAndTheLoadScreenMovesOnToTheMainScreenAfterTwoSeconds()
        {
            Host.StartGame();
            new GameObject("LoadScreen").AddComponent<LoadScreenManager>();

            Assert.Equal(0, Host.Stat("Level").Value);
            Assert.Equal(50, Host.Stat("Coins").Value);
            Assert.Equal(120, Host.Stat("Version").Value);
            Assert.Equal(25, GalviliaPurchase.ConsumableDict["Resurrect"]);
            Assert.Equal(5, GalviliaPurchase.ConsumableDict["FastReload"]);
            Assert.Equal("Level", TextManager.GetTranslatedText("Level"));
            Assert.Contains(GalviliaAchievementPublisher.Instance.Achievements, b => b.Badge.Name == "Kills100");
            Assert.True(FlurryAndroid.startedSessions > 0);
            Assert.Equal(1f, SoundPlayer.AudioVolume);
            Assert.True(GameObject.Find("PersistentObject").GetComponent<AudioSource>().isPlaying);

            // After 100 frames the loader scene is still showing, and 30 frames later it has moved
            // on. The persistent object must survive that scene change.
            Host.RunFrames(100);
            Assert.Equal("LoaderScreen", Application.loadedLevelName);
            Host.RunFrames(30);
            Assert.Equal("MainScreenGameScene", Application.loadedLevelName);
            Assert.NotNull(GameObject.Find("PersistentObject"));
        }

        [Fact]
        public void EveryMonsterOfLevelConfigHasATypeAndEveryStoredLevelGivesAStageWithWaves()
        {
            Host.StartGame();
            // Each of levels 1 to 700 is checked, and every monster name they list must exist
            // under MonsterTypes.
            for (int level = 1; level <= 700; level++)
            {
                foreach (LevelConfig.LevelMonsterConfig monster in LevelConfig.GetLevelConfig(level).levelMonsterConfig)
                {
                    Assert.NotNull(EntitySystem.FindEntity("MonsterTypes").FindChild(monster.monsterName));
                }
            }
            // The sample includes both ends, 0 and 700, as well as values in between.
            foreach (int stored in new[] { 0, 1, 5, 19, 99, 499, 700 })
            {
                Stage stage = StageLogic.GenerateStage(stored);
                Assert.NotEmpty(stage.waves);
                // Only the first monster entry of each wave is checked, and it must spawn at least
                // one monster.
                Assert.All(stage.waves, wave => Assert.True(wave.monsterList[0].quantity > 0));
            }
        }

        [Fact]
        public void SavedStatsLoadAgainWithAChangedValueAndAnOwnedPowerUp()
        {
            Host.StartGame();
            Host.Stat("Kills").Value = 321;
            // Granting the WrathOfGod reward adds an owned entry under PowerUpAchievements. That
            // entry is saved together with the changed kill count.
            RewardSystem.applyReward(EntitySystem.FindEntity("PowerUps").FindChild("WrathOfGod").FindChild("PowerUpReward").Get<IReward>(), Host.Stats);
            LoadManager.SaveToPlayerPrefs(Host.Stats);

            // Loading rebuilds the entities from what was just saved, so the checks below read the
            // reloaded values.
            LoadManager.LoadGameEntities();

            Assert.Equal(321, Host.Stat("Kills").Value);
            Assert.NotNull(Host.Stats.FindChild("PowerUpAchievements").FindChild("WrathOfGod").Get<IStat>());
            Assert.Null(Host.Stats.FindChild("PowerUpAchievements").FindChild("Fireball2").Get<IStat>());
        }

        [Fact]
        public void AStartUpdatesASaveWithoutVersionAndLeavesACurrentOne()
        {
            // The save sets Level to 7 and Coins to 999, has four power-up slots and has no
            // Version entry.
            PlayerPrefs.SetString("GameStats", "{\"id\":\"Stats\",\"childs\":[{\"id\":\"Level\",\"components\":{\"IStat\":{\"Value\":7}}}," +
                "{\"id\":\"Coins\",\"components\":{\"IStat\":{\"Value\":999}}}," +
                "{\"id\":\"PowerUpsUsed\",\"components\":{\"ISelectedPowerUps\":{\"PowerUps\":[\"Heal\",\"Slow\",\"\",\"\"]}}}]}");
            Host.StartGame(keepSaves: true);

            Assert.Equal(120, Host.Stat("Version").Value);
            // After the update, Coins reads 120 rather than the saved 999.
            Assert.Equal(120, Host.Stat("Coins").Value);
            // The four saved slots grow to six: the existing slots are kept and the new ones are
            // empty strings.
            Assert.Equal(new[] { "Heal", "Slow", "", "", "", "" }, Host.Stats.FindChild("PowerUpsUsed").Get<ISelectedPowerUps>().PowerUps);

            Host.Stat("Coins").Value = 999;
            // With Version present, the update returns false and leaves the coins as they are.
            Assert.False(VersionUpdater.UpdateVersion());
            Assert.Equal(999, Host.Stat("Coins").Value);

            Host.Stats.Deatach(Host.Stats.FindChild("Version"));
            // Removing Version makes the update run again and return true.
            Assert.True(VersionUpdater.UpdateVersion());
            Assert.Equal(120, Host.Stat("Version").Value);
        }
    }
}
