/*
 * Runs one stage: Init builds the hero, the power-up manager and the wave manager from a Stage,
 * and Update then drives them each frame until CheckGameEnd reports a win or a death. Once the
 * game has ended, Update does nothing until ContinueGame clears the flag. HeroAttack turns a touch
 * into kills and drops. Init must run before Update, HeroAttack or ContinueGame, because the
 * constructor leaves the managers and hero null.
 */
using System.Collections.Generic;
using Talvovik.EntitySystem;
using Talvovik.Mechanics;
using BrareRix.Classes;
using BrareRix.Systems;
using UnityEngine;

namespace BrareRix.Systems
{
    public class StageManager
    {
        #region Attributes
        private string backgroundMap;
        private string frontMap;
        private string effectFrontMap;
        private PowerUp[] selectedPowerUps;
        private PowerUpManager powerUpManager;
        private WaveManager waveManager;
        private Hero hero;
        public delegate void GameEnd();
        public GameEnd onGameEnd;
        public delegate void PlayerDie();
        public PlayerDie onPlayerDie;
        /// <summary>
        /// Set once a win or a death is seen; while it is true, Update skips all work.
        /// </summary>
        private bool isGameEnded;
        public int fastReloadTimesUsed;
        public int continueTimesUsed;
        /// <summary>
        /// Coins added to the hero once all monsters are spawned and dead.
        /// </summary>
        private static int coinsReward = 10;

        #endregion

        #region Constructors
        public StageManager()
        {
            backgroundMap = string.Empty;
            frontMap = string.Empty;
            effectFrontMap = string.Empty;
            powerUpManager = null;
            waveManager = null;
            hero = null;
            fastReloadTimesUsed = 0;
            continueTimesUsed = 0;
            isGameEnded = false;
        }
        #endregion

        #region Methods
        public void Init(Stage stage)
        {
            backgroundMap = stage.backgroundMap;
            frontMap = stage.frontMap;
            effectFrontMap = stage.effectFrontMap;

            // The stage's array itself is kept, not a copy, so GetSelectedPowerUps returns that
            // same array, which may contain null entries.
            selectedPowerUps = stage.stagePowerUps;
            powerUpManager = new PowerUpManager();
            powerUpManager.FillPowerUps(selectedPowerUps);

            hero = new Hero();
            hero.position = stage.heroPosition;
            hero.coins = stage.heroCoins;
            hero.stageEarnedCoins = 0;

            // Registrem els powerups que utilitza per a fer les mètriques de analytics
            hero.powerUpsUsedInStage = new List<PowerUp>();
            for (int i = 0; i < selectedPowerUps.GetLength(0); i++)
            {
                if (selectedPowerUps[i] != null)
                {
                    hero.powerUpsUsedInStage.Add(selectedPowerUps[i]);
                }
            }

            fastReloadTimesUsed = 0;
            continueTimesUsed = 0;


            // WaveManager reads waves[0] in its constructor, so the stage needs at least one wave.
            waveManager = new WaveManager(stage.waves);

            isGameEnded = false;

        }

        public void Update(float time)
        {
            if (!isGameEnded)
            {
                // Order matters: new monsters spawn first, then every monster moves and may hit
                // the hero, then power-ups update, and only then does the end check see this
                // frame's result.
                waveManager.Update(time);

                MonsterAttackManager.MoveMonsters(waveManager.GetMonsterList(), hero, time);

                powerUpManager.Update();

                isGameEnded = CheckGameEnd();
            }
            
        }

        // Nomes ho cridaré des del Update del Manager.
        private bool CheckGameEnd()
        {
            // Victory is checked first, so a frame in which the last monster dies and the hero's
            // health also reaches zero counts as a win. GetRemainingMonsters counts monsters not
            // yet spawned, so both it and the live list must be empty.
            if (waveManager.GetRemainingMonsters() == 0 && waveManager.GetMonsterList().Count == 0)
            {
                hero.ChangeCoins(coinsReward);
                if (onGameEnd != null)
                {
                    onGameEnd();
                }   
                return true;
            }

            if (hero.GetHealth() <= 0)
            {
                if (onPlayerDie != null)
                {
                    onPlayerDie();
                }
                return true;
            }

            return false;

        }

        public void ContinueGame()
        {
            // Restart all powerups
            for (int i = 0; i < powerUpManager.powerUpsNumber; i++)
            {
                // Each of the manager's first powerUpsNumber power-ups is stopped and reloaded
                // before play resumes.
                powerUpManager.GetPowerUps()[i].ForceDeactivate();
                powerUpManager.GetPowerUps()[i].FastReload();
            }
            // Slash Hero damage mod 
            hero.ChangeEnemyDamage(0f);
            // Recover Hero Life
            hero.ChangeHealth(100);
            // Register continue
            RegisterContinue();
            // Clearing the flag lets Update run again. ContinueGame passes 0 to ChangeEnemyDamage,
            // and DoContinueAttack later passes 1.
            isGameEnded = false;
        }

        public void DoContinueAttack()
        {
            // BOOST HERO ACTION RADIUS
            float savedActionRadiusModifier = hero.actionRadiusModifier;
            float savedDamageModifier = hero.damageModifier;

            // The boosted values apply only to the single attack at the origin below, and the
            // saved values are put back right after it.
            hero.actionRadiusModifier = 12.5f;
            hero.damageModifier = 3;

            // HACER ACCION
            HeroAttack(Vector3.zero);

            // VOLVER VALORES ORIGINALES
            hero.actionRadiusModifier = savedActionRadiusModifier;
            hero.damageModifier = savedDamageModifier;

            // INICIAR JUEGO DE NUEVO
            hero.ChangeEnemyDamage(1f);
        }

        public void FinishGame()
        {
            // The hero's coin total overwrites the Coins stat. Removing a handler that is not
            // subscribed leaves the delegate unchanged.
            EntitySystem.FindEntity("Stats").FindChild("Coins").Get<IStat>().Value = hero.GetCoins();

            // **Desuscribim els events associats a quan finalitza el joc per evitar problemes amb les coleccions
            onGameEnd -= StagePlay.EndedGame;
            // **Unsubscribe current Stage Manager from resolving the stage
            StagePlay.onStageEnd -= GameLogic.OnStageEnd;
        }

        public void RegisterFastReload()
        {
            fastReloadTimesUsed ++;
        }

        public void RegisterContinue()
        {
            continueTimesUsed ++;
        }

        #endregion

        #region Accessors
        public string GetBackgroundMap()
        {
            return backgroundMap;
        }

        public string GetFrontMap()
        {
            return frontMap;
        }

        public string GetEffectFrontMap()
        {
            return effectFrontMap;
        }

        public PowerUp[] GetSelectedPowerUps()
        {
            return selectedPowerUps;
        }

        public PowerUp GetSelectedPowerUpByIndex(int i)
        {
            // There is no bounds check, and entries can be null because Init only skips nulls when
            // filling powerUpsUsedInStage.
            return selectedPowerUps[i];
        }

        public Hero GetHero()
        {
            return hero;
        }

        public WaveManager GetWaveManager()
        {
            return waveManager;
        }

        public List<Monster> GetMonsterList()
        {
            if (waveManager != null)
            {
                // The cast succeeds because WaveManager keeps a List internally; before Init this
                // returns null.
                return (List<Monster>)waveManager.GetMonsterList();
            }
            else
            {
                return null;
            }
        }

        public float GetTimeForNextWave()
        {
            if (waveManager != null)
            {
                return waveManager.GetTimeForNextWave();
            }
            else
            {
                // Returns -1 before Init; WaveManager also reports -1 once every wave has been
                // spawned.
                return -1;
            }
        }

        public PowerUpManager GetPowerUpManager()
        {
            return powerUpManager;
        }

        public int HeroAttack(Vector3 touchPosition)
        {
            // Uses the hero's own damage through the shorter overload, then asks DropManager for
            // drops at the touch point with the kill count.
            int killsInLastAttack = AttackManager.KillEnemiesInPosition(touchPosition, hero, waveManager.GetMonsterList());
            BrareRix.Systems.DropManager.GenerateDrop(touchPosition, killsInLastAttack);
            return killsInLastAttack;
        }
        #endregion
    }
}
