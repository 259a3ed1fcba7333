/*
 * Drives the stage rules through static game systems and plain objects: level setup lookup, stage
 * generation, wave timing, monster movement and attacks, hero health and mods, power-up
 * activation, saving totals and slot selection. Tests that read game data call Host.StartGame
 * first, so the loader screen has built the Stats entity and the power-up entities. Launch goes
 * through StagePlay, so the hero and the PowerUpManager belong to the running StageManager. The
 * entity registry and StagePlay are static and shared, which is why the assembly turns off
 * parallel test runs.
 */
using System.Collections.Generic;
using BrareRix.Classes;
using BrareRix.Components;
using BrareRix.Systems;
using Talvovik.EntitySystem;
using Talvovik.Mechanics;
using UnityEngine;
using PowerUp = BrareRix.Classes.PowerUp;
using Xunit;

namespace Game.Tests
{
    /// <summary>The game rules the stage jobs rest on.</summary>
    public class GameRulesTests
    {
        /// <summary>
        /// Damage 4 and xp 3 are fixed so the tests can predict health and experience. The z of 1
        /// matches the plane the tests give the hero.
        /// </summary>
        private static Monster MonsterAt(float x, float y, int hp = 1)
        {
            Monster monster = new Monster { hp = hp, damage = 4, speed = 2, xp = 3 };
            monster.position = new Vector3(x, y, 1);
            return monster;
        }

        /// <summary>A stage of one wave run by StagePlay, as GameLogic launches it.</summary>
        private static StageManager Launch(params PowerUp[] powerUps)
        {
            Stage stage = new Stage();
            stage.waves = new List<Wave> { Wave.WaveTypeWithParams("Green", "Monster", 10, 0, 2, 5) };
            // The array is kept as given, nulls included, and each entry is a stage slot;
            // PowerUpManager counts only the non-null ones, so four entries with one null give
            // powerUpsNumber 3.
            stage.stagePowerUps = powerUps;
            StagePlay.Play(stage);
            return StagePlay.GetStageManager();
        }

        [Fact]
        public void LevelConfigUsesTheLastSetupAtOrBelowTheLevel()
        {
            // GetBaseLevel returns the highest configured level at or below its argument: 5 falls
            // back to 2, 6 matches exactly, and 5000 stops at 666. Level 0 has no monster setup.
            Assert.Equal(0, LevelConfig.GetBaseLevel(0));
            Assert.Null(LevelConfig.GetLevelConfig(0).levelMonsterConfig);
            Assert.Equal(2, LevelConfig.GetBaseLevel(5));
            Assert.Equal(6, LevelConfig.GetBaseLevel(6));
            Assert.Equal("ML20-Green", LevelConfig.GetLevelConfig(25).levelMonsterConfig[0].monsterName);
            Assert.Equal(666, LevelConfig.GetBaseLevel(5000));
        }

        [Fact]
        public void AStageGrowsBy500MonstersPerLevelSplitIntoWavesOf500AndTheEarlyLevelsPickTheirPowerUps()
        {
            // GenerateStage reads game data, so the loader screen must be built first.
            Host.StartGame();
            Stage stage = StageLogic.GenerateStage(6);
            // Level 6 yields 7 waves, so a stage holds 500 × (level + 1) monsters, 3500 here, in
            // waves of 500. Wave 0 splits its 500 as 475 + 20 + 5 across three entries, and the
            // second entry is monster type 1.
            Assert.Equal(7, stage.waves.Count);
            Assert.Equal(new[] { 475, 20, 5 }, new[] { stage.waves[0].monsterList[0].quantity, stage.waves[0].monsterList[1].quantity, stage.waves[0].monsterList[2].quantity });
            Assert.Equal(1, stage.waves[0].monsterList[1].type.id);
            Assert.Equal("playbg-0007-1", stage.backgroundMap);
            Assert.Equal("playbg-0001-2", StageLogic.GenerateStage(24).frontMap);

            // Empty slots stay null in stagePowerUps. Level 0 leaves slot 0 empty, and level 2
            // fills two slots and leaves slot 2 empty.
            Assert.Null(StageLogic.GenerateStage(0).stagePowerUps[0]);
            PowerUp[] powerUps = StageLogic.GenerateStage(2).stagePowerUps;
            Assert.Equal("Shield", powerUps[0].name);
            Assert.Equal("Heal", powerUps[1].name);
            Assert.Null(powerUps[2]);
            // Heal fires when it is activated, while slot 3 at level 4 is armed for the hero's
            // next attack; PowerUpManager treats these two triggers differently, as the power-up
            // test shows.
            Assert.Equal(PowerUp.ACTION_TRIGGER.ON_ACTIVATE, powerUps[1].actionTrigger);
            Assert.Equal(PowerUp.ACTION_TRIGGER.ON_HERO_ATTACK, StageLogic.GenerateStage(4).stagePowerUps[3].actionTrigger);
        }

        [Fact]
        public void WavesSpawnAfterTheirPreparationThenAfterTheNextDurationAndPreparation()
        {
            Wave first = Wave.WaveTypeWithParams("Green", "Monster", 7, 0, 2, 5);
            Wave second = Wave.WaveTypeWithParams("Red", "Monster", 3, 2, 1, 4);
            // The manager counts every queued monster up front, 7 + 3 = 10, and one monster type
            // per wave, so 2.
            WaveManager waves = new WaveManager(new List<Wave> { first, second });
            List<int> remaining = new List<int>();
            waves.onMonstersRemianingChange += r => remaining.Add(r);
            Assert.Equal(10, waves.GetRemainingMonsters());
            Assert.Equal(2, waves.GetMonsterTypesNumber());

            // 1.9 s spawns nothing. The extra 0.2 s crosses the first wave's start and spawns all
            // 7 of its monsters at once.
            waves.Update(1.9f);
            Assert.Empty(waves.GetMonsterList());
            waves.Update(0.2f);
            Assert.Equal(7, waves.GetMonsterList().Count);
            Assert.Equal(5f, waves.GetTimeForNextWave());
            // Spawned monsters sit on the z = 1 plane in a ring 24 to 44 units from the origin,
            // that is 34 ± 10.
            Assert.All(waves.GetMonsterList(), m => Assert.Equal(1f, m.position.z));
            Assert.All(waves.GetMonsterList(), m => Assert.InRange(Mathf.Sqrt(m.position.x * m.position.x + m.position.y * m.position.y), 34f - 10f, 34f + 10f));

            // GetTimeForNextWave read 5 right after the first spawn. After 4.9 s there are still 7
            // monsters, and 0.2 s more adds the second wave's 3.
            waves.Update(4.9f);
            Assert.Equal(7, waves.GetMonsterList().Count);
            waves.Update(0.2f);
            Assert.Equal(10, waves.GetMonsterList().Count);
            // The second wave's monsters carry type index 1. The remaining count was reported once
            // per spawn, 3 and then 0, and -1 means that no wave is left.
            Assert.Equal(1, waves.GetMonsterList()[9].monsterType);
            Assert.Equal(new[] { 3, 0 }, remaining);
            Assert.Equal(-1f, waves.GetTimeForNextWave());
        }

        [Fact]
        public void MonstersCloseInAtTheirSpeedAndAMonsterThatReachesTheHeroHurtsItOnceAndIsGone()
        {
            Hero hero = new Hero();
            hero.position = new Vector3(0, 0, 1);
            List<Monster> monsters = new List<Monster> { MonsterAt(10, 0), MonsterAt(0.5f, 0) };
            // A factor of 0.5 halves the monster speed of 2, so in 1 s the far monster moves 1
            // unit, from 10 to 9, and the translation m03 of its world matrix follows the
            // position.
            hero.ChangeEnemySpeed(0.5f);
            // The monster 0.5 units away reaches the hero in this step. It deals its damage of 4
            // (100 to 96) and is removed from the list, so MoveMonsters changes the list passed to
            // it.
            MonsterAttackManager.MoveMonsters(monsters, hero, 1f);
            Assert.Single(monsters);
            Assert.Equal(9f, monsters[0].position.x, 3);
            Assert.Equal(9f, monsters[0].worldMatrix.m03, 3);
            Assert.Equal(96, hero.GetHealth());
        }

        [Fact]
        public void AnAttackHurtsMonstersInsideTheRadiusKillsAtNoHpAndHurtsTheHeroWhenTooClose()
        {
            Hero hero = new Hero();
            hero.position = new Vector3(0, 0, 1);
            List<Monster> monsters = new List<Monster> { MonsterAt(20, 0), MonsterAt(24, 0), MonsterAt(20, 4.4f, 2), MonsterAt(30, 0) };
            // The monsters 0, 4 and 4.4 units from the attack point in x-y are hit, and the one 10
            // units away is not. A hero damage of 1 kills the two with 1 hp and leaves the 2 hp
            // monster at 1. Kills rise by 2 and experience by 2 × 3 = 6.
            Assert.Equal(2, AttackManager.KillEnemiesInPosition(new Vector3(20, 0, 0), hero, monsters));
            Assert.Equal(2, monsters.Count);
            Assert.Equal(1, monsters[0].hp);
            Assert.Equal(2, hero.GetKills());
            Assert.Equal(6, hero.GetExperience());
            Assert.Equal(100, hero.GetHealth());

            hero.ChangeHeroDamage(3f);
            // An attack landing 1 unit from the hero hurts the hero as well: with damage 3 its
            // health drops from 100 to 85.
            AttackManager.KillEnemiesInPosition(new Vector3(1, 0, 0), hero, monsters);
            Assert.Equal(85, hero.GetHealth());
        }

        [Fact]
        public void HeroHealthStaysWithin0And100AndOnlyLossesAreScaledByEnemyDamage()
        {
            Hero hero = new Hero();
            List<int> hits = new List<int>();
            hero.onHeroTakesDamage += d => hits.Add(d);
            // Health is capped at 100, so healing 25 at full health changes nothing and raises no
            // event.
            hero.ChangeHealth(25);
            Assert.Equal(100, hero.GetHealth());
            hero.ChangeEnemyDamage(1.5f);
            // A loss of 10 scaled by enemy damage 1.5 costs 15. The following gain of 10 is not
            // scaled (85 to 95) and is not reported.
            hero.RecieveDamage(-10);
            Assert.Equal(85, hero.GetHealth());
            hero.RecieveDamage(10);
            Assert.Equal(95, hero.GetHealth());
            // Health floors at 0. The event still carries the full -200 that was requested.
            hero.ChangeHealth(-200);
            Assert.Equal(0, hero.GetHealth());
            Assert.Equal(new[] { -15, -200 }, hits);
            hero.ChangeCoins(5);
            hero.ChangeCoins(-3);
            Assert.Equal(2, hero.GetCoins());
            // Spending lowers the coins, 5 − 3 = 2, while the stage-earned count keeps only the
            // gains, 5.
            Assert.Equal(5, hero.GetStageEarnedCoins());
        }

        [Fact]
        public void ModsApplyToTheStageHeroAndUndoOnEnd()
        {
            // Mods act on the hero of the running stage, so this hero has to come from Launch.
            Hero hero = Launch().GetHero();
            IMod[] mods = { new HeroDamageMod(3f), new HeroActionRadiusMod(1.5f), new EnemySpeedMod(0.5f), new EnemyDamageMod(0.25f), new HeroHpMod(30) };
            hero.ChangeHealth(-50);
            foreach (IMod mod in mods) mod.Apply();
            Assert.Equal(3, hero.GetHeroDamage());
            // The action radius of 4.5 becomes 6 under a 1.5 mod, and the enemy speed and enemy
            // damage become exactly the factors given. HeroHpMod raises health from 50 to 80.
            Assert.Equal(6f, hero.GetActionRadius(), 3);
            Assert.Equal(0.5f, hero.GetEnemySpeed());
            Assert.Equal(0.25f, hero.enemyDamage);
            Assert.Equal(80, hero.GetHealth());
            foreach (IMod mod in mods) mod.Unapply();
            Assert.Equal(1, hero.GetHeroDamage());
            Assert.Equal(4.5f, hero.GetActionRadius(), 3);
            Assert.Equal(1f, hero.GetEnemySpeed());
            Assert.Equal(1f, hero.enemyDamage);
            // Unapply restores damage, radius, speed and enemy damage, but health stays at 80.
            Assert.Equal(80, hero.GetHealth());
        }

        [Fact]
        public void PowerUpsFireOnActivationOrArmForTheNextAttackAndRespectCooldownAndDuration()
        {
            PowerUp slow = new PowerUp("Slow", "i", 1, 10f, 2f, new List<IMod> { new EnemySpeedMod(0.5f) });
            PowerUp fire = new PowerUp("Fire", "i", 0, 5f, 0f, new List<IMod> { new HeroDamageMod(3f) });
            PowerUp bolt = new PowerUp("Bolt", "i", 0, 5f, 0f, new List<IMod> { new HeroActionRadiusMod(2f) });
            // Slow is built with 10 and 2 as its cooldown and duration; Fire and Bolt use 5 and 0
            // and the other trigger value.
            StageManager manager = Launch(slow, null, fire, bolt);
            PowerUpManager powerUps = manager.GetPowerUpManager();
            Hero hero = manager.GetHero();
            List<string> activated = new List<string>();
            powerUps.onPowerUpActivated += (name, position) => activated.Add(name);
            Assert.Equal(3, powerUps.powerUpsNumber);

            // Slow takes effect at once and halves enemy speed, but ActivatePowerUp returns false.
            // A second activation during cooldown does nothing, so usageNumber stays 1.
            Assert.False(powerUps.ActivatePowerUp("Slow"));
            Assert.Equal(0.5f, hero.GetEnemySpeed());
            Assert.False(powerUps.ActivatePowerUp("Slow"));
            Assert.Equal(1, slow.usageNumber);
            EngineHost.Reset("Test");
            // Four frames of 0.5 s add up to Slow's 2 s duration. Update then undoes the speed
            // mod, while the 10 s cooldown is still running.
            for (int i = 0; i < 4; i++) { EngineHost.RunFrame(0.5f); powerUps.Update(); }
            Assert.Equal(1f, hero.GetEnemySpeed());
            Assert.True(slow.actualCoolDown > 0);

            // Fire and Bolt arm and return true without changing the hero. Arming Bolt after Fire
            // leaves only Bolt to fire: the first attack reports Bolt, applies and then undoes its
            // radius mod, and Fire never appears.
            Assert.True(powerUps.ActivatePowerUp("Fire"));
            Assert.True(powerUps.ActivatePowerUp("Bolt"));
            Assert.False(fire.isActive);
            Assert.Equal(1, hero.GetHeroDamage());
            powerUps.DoHeroAttack(new Vector3(30, 30, 0));
            Assert.False(bolt.isActive);
            Assert.Equal(4.5f, hero.GetActionRadius(), 3);
            powerUps.DoHeroAttack(new Vector3(30, 30, 0));
            // With nothing armed, the second attack is reported as Base.
            Assert.Equal(new[] { "Slow", "Bolt", "Base" }, activated);

            // FastReload clears Bolt's 5 s cooldown, so it can be armed again at once.
            bolt.FastReload();
            Assert.True(powerUps.ActivatePowerUp("Bolt"));
        }

        [Fact]
        public void SavingAddsTheStageToTheTotalsAndThePowerUpUseToItsElement()
        {
            Host.StartGame();
            // The total is set before LoadStats so that the saved total starts from 10.
            Host.Stat("Kills").Value = 10;
            StateLogic.LoadStats();
            Hero hero = new Hero();
            hero.AddKills(5);
            hero.ChangeExperience(7);
            PowerUp fireball = PowerUpLogic.ConvertPowerUpFromEntityToClass("Fireball2");
            fireball.usageNumber = 2;
            fireball.enemiesKilled = 9;
            hero.powerUpsUsedInStage.Add(fireball);
            PowerUp unknown = new PowerUp("Unknown", "i", 0, 0, 0, new List<IMod>());
            // An element name with no achievement entry must not stop the save; only Fireball's
            // entry is checked.
            unknown.elementName = "Unknown";
            hero.powerUpsUsedInStage.Add(unknown);
            // After a fresh start, NextStage moves Level to 1.
            StateLogic.NextStage();
            StateLogic.SaveStats(hero);
            Assert.Equal(1, Host.Stat("Level").Value);
            // SaveStats adds the stage to the totals: 10 + 5 kills = 15, and xp 0 + 7.
            Assert.Equal(15, Host.Stat("Kills").Value);
            Assert.Equal(7, Host.Stat("Xp").Value);
            // The Fireball2 use is recorded under its base element, Fireball, with usage 2 and
            // kills 9.
            IEntity element = Host.Stats.FindChild("PowerUpAchievements").FindChild("Fireball");
            Assert.Equal(2, element.FindChild("TimesUsed").Get<IStat>().Value);
            Assert.Equal(9, element.FindChild("EnemiesKilled").Get<IStat>().Value);
        }

        [Fact]
        public void SelectionFillsTheFirstFreeVisibleSlotAndRemovalShiftsTheRestLeft()
        {
            Host.StartGame();
            // With two visible slots, the third selection, Shield, is ignored and the selected
            // count stays at 2.
            Host.Stat("AvailableSlots").Value = 2;
            IEntity powerUps = EntitySystem.FindEntity("PowerUps");
            PowerUpLogic.AddPowerUpToSelected(powerUps.FindChild("Heal"));
            Assert.True(PowerUpLogic.isAnySlotFree());
            PowerUpLogic.AddPowerUpToSelected(powerUps.FindChild("Slow"));
            Assert.False(PowerUpLogic.isAnySlotFree());
            PowerUpLogic.AddPowerUpToSelected(powerUps.FindChild("Shield"));
            Assert.Equal(2, PowerUpLogic.GetSelectedPowerUpNumber());
            PowerUpLogic.RemovePowerUpFromSelected(powerUps.FindChild("Heal"));
            // Removing Heal from slot 0 shifts Slow left. The six-entry slot array fills its free
            // slots with empty strings.
            Assert.Equal(new[] { "Slow", "", "", "", "", "" }, Host.Stats.FindChild("PowerUpsUsed").Get<ISelectedPowerUps>().PowerUps);
            // GetBasePowerUpName turns Fireball2 into Fireball, the element name that the save
            // test records usage under.
            Assert.Equal("Fireball", PowerUpsListDisplay.GetBasePowerUpName("Fireball2"));
        }
    }
}
