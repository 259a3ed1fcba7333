/*
 * Tests that stat changes drive achievement progress, rewards, leaderboard scores and the paged
 * achievements screen. Each test starts a fresh game through Host, changes stats through their
 * IStat values, and then reads back what was reported. Two helpers read that output through
 * UnityEngine.Social callbacks. LastScore is internal so DebugToolTests can reuse it.
 */
using System.Linq;
using BrareRix.Achievement;
using Talvovik.EntitySystem;
using Talvovik.Mechanics;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

namespace Game.Tests
{
    /// <summary>Jobs 10 and 11: achievements and leaderboards.</summary>
    public class AchievementTests
    {
        /// <summary>
        /// Returns the reported achievement with the given id, or null if none has it. This only
        /// works if LoadAchievements runs its callback before returning; otherwise reported stays
        /// null and FirstOrDefault throws.
        /// </summary>
        private static IAchievement Reported(string id)
        {
            IAchievement[] reported = null;
            Social.LoadAchievements(a => reported = a);
            return reported.FirstOrDefault(a => a.id == id);
        }

        /// <summary>
        /// Reads the last entry of the loaded score array for a board, which the tests treat as the
        /// most recent report. It throws if the board has no scores or if the callback has not run
        /// yet.
        /// </summary>
        internal static long LastScore(string board)
        {
            IScore[] scores = null;
            Social.LoadScores(board, s => scores = s);
            return scores.Last().value;
        }

        [Fact]
        public void AStatChangeReportsProgressAndARestartWithMetAchievementsKeepsTheCoins()
        {
            Host.StartGame();
            // Clears results left over from earlier tests, so the CompletedAchievements check
            // below only sees completions made in this test.
            GalviliaAchievementPublisher.Instance.Clear();

            // Example: 40 kills against the kills_100 goal gives 40 / 100 = 40 percent.
            Host.Stat("Kills").Value = 40;
            Assert.Equal(40.0, Reported("kills_100").percentCompleted, 3);

            // 150 kills is past the goal, yet the expected progress is 100, so progress is capped
            // at completion.
            Host.Stat("Kills").Value = 150;
            Host.Stat("Level").Value = 6;
            Assert.Equal(100.0, Reported("kills_100").percentCompleted, 3);
            Assert.Contains(GalviliaAchievementPublisher.Instance.CompletedAchievements, a => a.Name == "Kills100");
            Assert.Equal(50, Host.Stat("Coins").Value);

            // The saved 345 must come back after the restart. That means the restart neither
            // resets the save nor pays the met achievement's coins again.
            Host.Stat("Coins").Value = 345;
            LoadManager.SaveToPlayerPrefs(Host.Stats);
            Host.StartGame(keepSaves: true);
            Assert.Equal(345, Host.Stat("Coins").Value);
            Assert.Equal(150, Host.Stat("Kills").Value);
        }

        [Fact]
        public void ReachingALevelUnlocksTheLevelLockedPowerUp()
        {
            Host.StartGame();
            // The power-up entity is fetched before the level changes, so the asserts see its
            // IStat being added, not a new entity.
            IEntity owned = Host.Stats.FindChild("PowerUpAchievements").FindChild("Fireball2");
            // Level 9 is one below the threshold, so nothing is unlocked yet; level 10 adds the
            // stat and records the reward.
            Host.Stat("Level").Value = 9;
            Assert.Null(owned.Get<IStat>());
            Host.Stat("Level").Value = 10;
            Assert.NotNull(owned.Get<IStat>());
            Assert.Contains(GalviliaAchievementPublisher.Instance.ObtainedRewards, r => r.Reward.Entity.Parent.Name == "Fireball2");
        }

        [Fact]
        public void PowerUpAchievementsFollowTheirElementsCounters()
        {
            Host.StartGame();
            // Example: 5 heal uses against the heal_used_10 goal gives 5 / 10 = 50 percent.
            Host.Stats.FindChild("PowerUpAchievements").FindChild("Heal").FindChild("TimesUsed").Get<IStat>().Value = 5;
            Assert.Equal(50.0, Reported("heal_used_10").percentCompleted, 3);
        }

        [Fact]
        public void LeaderboardsGetKillsLevelAndThePowerUpCountersOnChange()
        {
            Host.StartGame();
            IEntity powers = Host.Stats.FindChild("PowerUpAchievements");
            Host.Stat("Kills").Value = 77;
            Host.Stat("Level").Value = 3;
            powers.FindChild("Fireball").FindChild("EnemiesKilled").Get<IStat>().Value = 12;
            powers.FindChild("Heal").FindChild("TimesUsed").Get<IStat>().Value = 4;
            // Each board holds the value its stat was last set to, so every change above must have
            // been reported on its own.
            Assert.Equal(77, LastScore("grp.galvilia.totalkills"));
            Assert.Equal(3, LastScore("grp.galvilia.totallevel"));
            Assert.Equal(12, LastScore("grp.galvilia.fire"));
            Assert.Equal(4, LastScore("grp.galvilia.heal"));
        }

        [Fact]
        public void TheAchievementsScreenShowsTheBadgesInPagesAndItsArrowsStopAtTheEnds()
        {
            Host.StartGame();
            Host.TouchCamera();
            GameObject badge = EngineHost.Prefab("Achievement");
            // The badge prefab gets the text meshes and a two-material icon renderer that each
            // listed badge is filled into.
            foreach (string text in new[] { "Title", "TitleShadow", "Description" }) StageScene.Child(badge, text).AddComponent<TextMesh>();
            StageScene.Child(badge, "AchievementIcon").AddComponent<MeshRenderer>().materials = StageScene.Materials(2);
            // The page label is found by its name, so it only needs to exist before the first
            // frame.
            TextMesh pageNumber = new GameObject("PageNumber").AddComponent<TextMesh>();
            GameObject window = Host.Button("PowerUpWindowManager", new Vector3(0, 20, 0), typeof(UIAchievementsListDisplay));
            window.GetComponent<UIAchievementsListDisplay>().achievementsPrefab = badge;
            window.GetComponent<UIAchievementsListDisplay>().AchievementsList = EngineHost.Prefab("AchievementsList");
            GameObject left = Host.Button("ArrowButtonLeft", new Vector3(-3, 0, 0), typeof(ChangeAchievementsPageBehaviour));
            GameObject right = Host.Button("ArrowButtonRight", new Vector3(3, 0, 0), typeof(ChangeAchievementsPageBehaviour));
            foreach (GameObject arrow in new[] { left, right })
            {
                ChangeAchievementsPageBehaviour change = arrow.GetComponent<ChangeAchievementsPageBehaviour>();
                change.leftArrow = left;
                change.rightArrow = right;
                // The left arrow moves back one page and the right arrow moves forward one; both
                // arrows know each other so they can hide at the ends.
                change.increasement = arrow == left ? -1 : 1;
            }
            // On the first frame the list builds. Seven badges make two pages: six on page one and
            // one on page two.
            EngineHost.RunFrame(Host.Frame);
            Assert.Equal("1/2", pageNumber.text);
            Assert.Equal(6, GameObject.Find("AchievementsList(Clone)").transform.childCount);
            // The left arrow is hidden on the first page and the right arrow on the last page.
            // Going back from page two shows the right arrow again.
            Assert.False(left.active);

            Host.Tap(right.transform.position);
            Assert.Equal("2/2", pageNumber.text);
            Assert.Equal(1, GameObject.Find("AchievementsList(Clone)").transform.childCount);
            Assert.False(right.active);
            Host.Tap(left.transform.position);
            Assert.Equal("1/2", pageNumber.text);
            Assert.True(right.active);
            Assert.False(left.active);
        }
    }
}
