/*
 * Drives running stages through the StageScene helpers and checks the power-up buttons, pause,
 * continuing after death, and both ways a stage can end. Each test starts a game and sets the
 * stored level. It then either plays from the selection scene through PlayLevel, or stores a
 * power-up choice and builds the stage directly. Taps are given as world positions, so buttons are
 * reached through the positions where Build placed them. Where the end screen is checked, the test
 * builds the screen's objects itself and runs one frame so those scripts read the result that was
 * just saved.
 */
using BrareRix.Achievement;
using BrareRix.Classes;
using BrareRix.Systems;
using Talvovik.Mechanics;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Jobs 6 to 9: power-ups, pause, continue and the end of a stage.</summary>
    public class PlayTests
    {
        /// <summary>
        /// Build lays out six slot buttons named Slot0 to Slot5, so Slot(i) is the position of the
        /// i-th power-up button.
        /// </summary>
        private static Vector3 Slot(int i) { return GameObject.Find("Slot" + i).transform.position; }
        /// <summary>
        /// The fast-reload button is a child of its slot, placed 6 units above it.
        /// </summary>
        private static Vector3 FastReload(int i) { return GameObject.Find("Slot" + i).transform.FindChild("CoinsFastReload").position; }

        /// <summary>A stage of the given stored level, started from the main screen.</summary>
        private static InitBrareRixScript PlayLevel(int stored)
        {
            // The stored level is set after the start and before Play, so the stage that Play
            // builds uses it.
            Host.StartGame();
            Host.Stat("Level").Value = stored;
            return StageScene.Play();
        }

        [Fact]
        public void PowerUpButtonsActivateTheirPowerUpsWithCooldownDurationEffectsAndAFastReloadForCoins()
        {
            StageManager manager = PlayLevel(4).manager;
            Hero hero = manager.GetHero();
            Assert.Equal("Shield", GameObject.Find("Slot0").GetComponent<PowerUpButtonBehaviour>().PowerUpName);
            // Slot4 is reached through its parent because GameObject.Find does not return inactive
            // objects.
            Assert.False(GameObject.Find("PowerUps").transform.FindChild("Slot4").gameObject.active);

            // After losing 50 health, one Heal tap gives 80. A second tap during the cooldown
            // changes nothing, and only after the fast reload does a further tap reach 100.
            hero.ChangeHealth(-50);
            Host.Tap(Slot(1));
            Assert.Equal(80, hero.GetHealth());
            Assert.True(manager.GetPowerUpManager().GetPowerUpByName("Heal").actualCoolDown > 0);
            Assert.True(GameObject.Find("Slot1").transform.FindChild("CoinsFastReload").gameObject.active);
            Host.Tap(Slot(1));
            Assert.Equal(80, hero.GetHealth());

            // The hero starts with 50 coins (the pause test later saves 57 after adding 7), so the
            // fast reload costs 5 here.
            Host.Tap(FastReload(1));
            Assert.Equal(45, hero.GetCoins());
            Assert.Equal(1, manager.fastReloadTimesUsed);
            Host.Tap(Slot(1));
            Assert.Equal(100, hero.GetHealth());

            // Shield cuts the damage taken from enemies to a quarter and shows a duration message.
            // After 310 frames both are gone again.
            Host.Tap(Slot(0));
            Assert.Equal(0.25f, hero.enemyDamage);
            Assert.NotNull(GameObject.Find("MessageDuration(Clone)"));
            Host.RunFrames(310);
            Assert.Equal(1f, hero.enemyDamage);
            Assert.Null(GameObject.Find("MessageDuration(Clone)"));

            // Fireball needs a target, so frames run until the first wave is out. The power-up
            // stays active until the tap on a monster, then reports its kills.
            StageScene.UntilMonsters(manager);
            Host.Tap(Slot(3));
            Assert.True(manager.GetPowerUpManager().GetPowerUpByName("Fireball").isActive);
            Monster target = manager.GetMonsterList()[0];
            Host.Tap(new Vector3(target.position.x, target.position.y, 0));
            PowerUp fireball = manager.GetPowerUpManager().GetPowerUpByName("Fireball");
            Assert.False(fireball.isActive);
            Assert.True(fireball.enemiesKilled > 0);
            Assert.Equal(1, hero.GetHeroDamage());
            Assert.Equal(4.5f, hero.GetActionRadius(), 3);
            Assert.True(GameObject.Find("Fireball(Clone)").active);
        }

        [Fact]
        public void PauseStopsTimeResumeRestartsItAndTheMainMenuButtonLeavesTheStage()
        {
            InitBrareRixScript init = PlayLevel(0);
            GameObject dialog = new GameObject("ExitDialog");
            GameObject pause = Host.Button("PauseButton", new Vector3(40, 40, -3), typeof(PauseButtonBehaviour));
            pause.GetComponent<PauseButtonBehaviour>().exitDialog = dialog;
            GameObject resume = Host.Button("ResumeButton", new Vector3(0, 20, -4), typeof(ResumeButtonBehaviour));
            resume.GetComponent<ResumeButtonBehaviour>().exitDialog = dialog;
            resume.GetComponent<ResumeButtonBehaviour>().pauseButton = pause;
            resume.transform.parent = dialog.transform;
            Host.Button("MainMenuButton", new Vector3(0, 0, -4), typeof(MainMenuButtonBehaviour)).transform.parent = dialog.transform;
            // The dialog and its two buttons start inactive, so only the pause tap brings the
            // resume and main-menu buttons into play.
            dialog.SetActiveRecursively(false);

            // The pause button at (40, 40) sets time scale to 0 and swaps itself for the dialog.
            // The wave timer is read before and after 30 frames to show that paused frames do not
            // advance it.
            Host.Tap(new Vector3(40, 40, 0));
            Assert.Equal(0f, Time.timeScale);
            Assert.True(dialog.active);
            Assert.False(pause.active);
            float waveTime = init.manager.GetTimeForNextWave();
            Host.RunFrames(30);
            Assert.Equal(waveTime, init.manager.GetTimeForNextWave());

            Host.Tap(new Vector3(0, 20, 0));
            Assert.Equal(1f, Time.timeScale);
            Assert.False(dialog.active);
            Assert.True(pause.active);

            Host.Tap(new Vector3(40, 40, 0));
            // Leaving through the main menu keeps the coins from the stage: the hero's 50 plus 7
            // become the stored 57. The stored level stays 0, and time scale is set back to 1.
            init.manager.GetHero().ChangeCoins(7);
            Host.Tap(new Vector3(0, 0, 0));
            Assert.Equal("MainScreenGameScene", Application.loadedLevelName);
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal(57, Host.Stat("Coins").Value);
            Assert.Equal(0, Host.Stat("Level").Value);

            // The scene-change hook counts entries into the end scene, so a full play-through must
            // raise the count exactly once.
            int ends = 0;
            GameObject.Find("PersistentObject").GetComponent<SceneManager>().onSceneChanged += scene => { if (scene == "EndGameScene") ends++; };
            StageScene.KillAll(StageScene.Play().manager);
            Assert.Equal(1, ends);
        }

        [Fact]
        public void ADeadHeroContinuesForCoinsWithTheContinueAttackAndIsOfferedCoinsWhenShort()
        {
            Host.StartGame();
            Host.Stat("Level").Value = 6;
            // The choice is written straight into the stored selection, with Heal third, and the
            // stage is built without Play. Slot2 then carries Heal.
            Host.Stats.FindChild("PowerUpsUsed").Get<BrareRix.Components.ISelectedPowerUps>().PowerUps = new[] { "Shield", "", "Heal", "", "", "" };
            GameObject.Find("PersistentObject").GetComponent<SceneManager>().StartScene("GameSceneWithBrareRix");
            InitBrareRixScript init = StageScene.Build();
            Assert.Equal("Heal", GameObject.Find("Slot2").GetComponent<PowerUpButtonBehaviour>().PowerUpName);
            StageScene.UntilDead(init);
            // A running cooldown on Heal lets the test see the continue reset it to 0.
            init.manager.GetPowerUpManager().GetPowerUpByName("Heal").actualCoolDown = 10f;
            int alive = init.manager.GetMonsterList().Count;
            // From 50 coins, 30 are taken, so the 20 left cannot pay the continue button at (0,
            // 10): the pop-up opens and the hero stays dead. With 10 added back the continue
            // succeeds and leaves 5, so a continue costs 25 here.
            init.manager.GetHero().ChangeCoins(-30);
            Host.Tap(new Vector3(0, 10, 0));
            Assert.NotNull(GameObject.Find("BuyCoinsPopUp(Clone)"));
            Assert.True(init.DieDialog.active);
            Assert.Equal(0, init.manager.GetHero().GetHealth());

            init.manager.GetHero().ChangeCoins(10);
            Host.Tap(new Vector3(0, 10, 0));
            Assert.Equal(5, init.manager.GetHero().GetCoins());
            Assert.Equal(100, init.manager.GetHero().GetHealth());
            Assert.Equal(1f, Time.timeScale);
            Assert.False(init.DieDialog.active);
            Assert.Equal(1, init.manager.continueTimesUsed);
            Assert.Equal(0f, init.manager.GetPowerUpManager().GetPowerUpByName("Heal").actualCoolDown);
            // The continue attack shows as fewer monsters after 40 frames than were alive at
            // death.
            Host.RunFrames(40);
            Assert.True(init.manager.GetMonsterList().Count < alive);
        }

        [Fact]
        public void TheEndOfAStageSavesProgressAndShowsTheResultAndTheAchievementsWon()
        {
            InitBrareRixScript init = PlayLevel(1);
            StageManager manager = init.manager;
            // Shield is used once, so its saved times-used stat becomes 1.
            Host.Tap(Slot(0));
            StageScene.KillAll(manager);
            Assert.Equal("EndGameScene", Application.loadedLevelName);
            Assert.Equal(2, Host.Stat("Level").Value);
            Assert.Equal(1000, Host.Stat("Kills").Value);
            Assert.Equal(1, Host.Stats.FindChild("PowerUpAchievements").FindChild("Shield").FindChild("TimesUsed").Get<IStat>().Value);
            // Reloading the entities from storage still gives level 2, so the end of the stage
            // saved the new level.
            LoadManager.LoadGameEntities();
            Assert.Equal(2, Host.Stat("Level").Value);

            // The end screen stays inactive while its fields are set, so its script already has
            // winButton and loseButton when it is switched on.
            GameObject winButton = new GameObject("WinButton");
            GameObject loseButton = new GameObject("LoseButton");
            winButton.active = loseButton.active = false;
            foreach (string text in new[] { "LevelCompleted", "LevelCompletedShadow", "KillsText", "CoinsText" }) new GameObject(text).AddComponent<TextMesh>();
            GameObject end = new GameObject("EndScreen");
            end.AddComponent<MeshRenderer>().materials = StageScene.Materials(3);
            end.active = false;
            EndStageScreen screen = end.AddComponent<EndStageScreen>();
            screen.winButton = winButton;
            screen.loseButton = loseButton;
            end.active = true;
            GameObject badge = EngineHost.Prefab("Achievement");
            badge.AddComponent<MeshRenderer>().materials = StageScene.Materials(2);
            StageScene.Child(badge, "DefaultText").AddComponent<TextMesh>();
            new GameObject("Achievements").AddComponent<AchievementsDisplay>().achievementPrefab = badge;
            EngineHost.RunFrame(Host.Frame);

            Assert.True(winButton.active);
            Assert.False(loseButton.active);
            Assert.Equal("Level 2 completed!", GameObject.Find("LevelCompleted").GetComponent<TextMesh>().text);
            Assert.Equal("1000", GameObject.Find("KillsText").GetComponent<TextMesh>().text);
            Assert.Equal("Hunter", GameObject.Find("Achievement(Clone)").transform.FindChild("DefaultText").GetComponent<TextMesh>().text);
            Assert.Empty(GalviliaAchievementPublisher.Instance.CompletedAchievements);
        }

        [Fact]
        public void ALostStageShowsTheGameOverButtonAndAnAdWhereProIsNotBought()
        {
            InitBrareRixScript init = PlayLevel(0);
            StageScene.UntilDead(init);
            // EndedGame is called directly once the hero is dead, and it records a loss that
            // leaves the stored level at 0.
            StagePlay.EndedGame();
            Assert.Equal(StagePlay.GAME_RESULTS.LOSE, StagePlay.gameResult);
            Assert.Equal(0, Host.Stat("Level").Value);
            int failed = 0;
            // Failed interstitial loads are counted only for the LoseScreen location; the lose
            // screen's start is expected to cause exactly one.
            ChartBoostAndroid.didFailToLoadInterstitialEvent += location => failed += location == "LoseScreen" ? 1 : 0;

            GameObject loseButton = new GameObject("LoseButton");
            loseButton.active = false;
            GameObject end = new GameObject("EndScreen");
            end.active = false;
            end.AddComponent<EndStageScreen>().loseButton = loseButton;
            end.active = true;
            EngineHost.RunFrame(Host.Frame);
            Assert.True(loseButton.active);
            Assert.Equal(1, failed);
        }
    }
}
