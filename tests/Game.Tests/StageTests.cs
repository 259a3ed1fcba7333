/*
 * Plays whole stages through the Host and StageScene helpers. Each test starts a fresh game, opens
 * the stage scene and then advances frames or taps until it reaches the state it checks. The first
 * test follows one stage from the first wave, through a single tap, to a win and the saved totals.
 * The second lets monsters reach the hero until it dies, and the third forces a coin drop and then
 * collects it. Values are read back from scene objects found by name and from Host.Stat, so those
 * object names and stat ids are part of what is tested.
 */
using System.Collections.Generic;
using BrareRix.Classes;
using BrareRix.Systems;
using Talvovik.Mechanics;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Job 5: playing a stage through the stage scripts.</summary>
    public class StageTests
    {
        [Fact]
        public void AStageSpawnsItsWaveTapsKillAroundTheirPointAndKillingEveryMonsterWinsTheCoinsReward()
        {
            Host.StartGame();
            StageManager manager = StageScene.Play().manager;
            Assert.Equal("GameSceneWithBrareRix", Application.loadedLevelName);
            Assert.Equal(100, GameObject.Find("LifeText").GetComponent<UICounter>().Value);
            Assert.Equal(500, GameObject.Find("EnemiesLeftText").GetComponent<UICounter>().Value);

            StageScene.UntilMonsters(manager);
            Assert.Equal(500, manager.GetMonsterList().Count);
            // Once the whole wave of 500 is on the field, the enemies-left counter has dropped to
            // zero.
            Assert.Equal(0, GameObject.Find("EnemiesLeftText").GetComponent<UICounter>().Value);

            Monster target = manager.GetMonsterList()[0];
            // The tap is aimed at the first monster's x and y, with z set to 0.
            Vector3 point = new Vector3(target.position.x, target.position.y, 0);
            Host.Tap(point);
            Assert.DoesNotContain(target, manager.GetMonsterList());
            // Each survivor must be at least sqrt(4.5² − 1) ≈ 4.39 units from the tap point in the
            // x and y plane. Both z values are 1, so they cancel and add nothing to the distance.
            Assert.All(manager.GetMonsterList(), m => Assert.True(Vector3.SqrMagnitude(new Vector3(m.position.x, m.position.y, 1) - new Vector3(point.x, point.y, 1)) >= 4.5f * 4.5f - 1f));
            Assert.Equal(manager.GetHero().GetKills(), GameObject.Find("KillsText").GetComponent<UICounter>().Value);
            Assert.True(manager.GetHero().GetKills() > 0);

            StageScene.KillAll(manager);
            Assert.Equal(StagePlay.GAME_RESULTS.WIN, StagePlay.gameResult);
            Assert.Equal("EndGameScene", Application.loadedLevelName);
            Assert.Equal(1, Host.Stat("Level").Value);
            Assert.Equal(500, Host.Stat("Kills").Value);
            Assert.Equal(500, Host.Stat("Xp").Value);
            Assert.True(manager.GetHero().GetStageEarnedCoins() >= 10);
            // A fresh game starts with 50 coins, so the saved total is 50 plus whatever the stage
            // earned.
            Assert.Equal(50 + manager.GetHero().GetStageEarnedCoins(), Host.Stat("Coins").Value);
        }

        [Fact]
        public void MonstersThatReachTheHeroHurtItAndAtNoHealthTheDieDialogShowsAndTimeStops()
        {
            Host.StartGame();
            InitBrareRixScript init = StageScene.Play();
            StageScene.UntilDead(init);
            Assert.Equal(0, init.manager.GetHero().GetHealth());
            Assert.Equal(0, GameObject.Find("LifeText").GetComponent<UICounter>().Value);
            Assert.True(init.DieDialog.active);
            Assert.Equal(0f, Time.timeScale);
            Assert.Equal("Game over", GameObject.Find("PersistentObject").GetComponent<AudioSource>().clip.name);
        }

        [Fact]
        public void AnAttackCanDropACoinThatATapPicksUp()
        {
            Host.StartGame();
            StageManager manager = StageScene.Play().manager;
            int rate = BrareRix.Systems.DropManager.GiveDropRate;
            // The test expects a rate of 1 to produce a drop from this tap. The old rate is put
            // back in the finally block so other tests keep the usual drop chance even if the tap
            // throws.
            BrareRix.Systems.DropManager.GiveDropRate = 1;
            try
            {
                Host.Tap(new Vector3(20, 20, 0));
            }
            finally
            {
                BrareRix.Systems.DropManager.GiveDropRate = rate;
            }
            GameObject coin = GameObject.Find("Coin(Clone)");
            // The coin is compared to three decimal places at the tapped x, and it is placed at z
            // = −1.
            Assert.Equal(20f, coin.transform.position.x, 3);
            Assert.Equal(-1f, coin.transform.position.z);

            Host.Tap(new Vector3(20, 20, 0));
            // The count is 51: the starting 50 plus the one coin picked up by the second tap on
            // the same point.
            Assert.Equal(51, manager.GetHero().GetCoins());
            Assert.Null(GameObject.Find("Coin(Clone)"));
        }
    }
}
