/*
 * Builds Stage, Wave and MonsterType objects for play, either generated from LevelConfig horde
 * settings or converted from entities found through EntitySystem. GenerateStage stores the
 * computed level in the static logicLevel, and SetStagePowerUps reads it to decide which power-up
 * names to force into the saved stats, so it must run after GenerateStage. Map names come from the
 * level number through a numeric format string and cycle every 24 levels.
 */
using System.Collections.Generic;
using UnityEngine;
using Talvovik.EntitySystem;
using BrareRix.Components;
using BrareRix.Classes;
using Talvovik.Mechanics;
using PowerUp = BrareRix.Classes.PowerUp;

namespace BrareRix.Systems
{
    public class StageLogic
    {
        /// <summary>
        /// GenerateStage sets this to the requested level plus one; until then it is 0, which
        /// leaves the stored power-up selection untouched.
        /// </summary>
        private static int logicLevel;
        public static void LoadStages ()
        {
            
        }

        public static Stage GenerateStage (int level)
        {
            Stage currentStage = new Stage();
            
            //We check LevelConfig for Horde definition
            LevelConfig.LevelHordesConfig lhc = LevelConfig.GetLevelConfig (level+1);
            logicLevel = level+1; //Level calculated by Logic
            // Each level past the config's base level adds 500 monsters. For example, monstersBase
            // 1000 at logic level 3 with base level 1 gives 1000 + 2 × 500 = 2000.
            int monstersPerStage = lhc.monstersBase + ( (logicLevel - LevelConfig.GetBaseLevel(logicLevel)) * 500 );
            // One wave per 500 monsters, truncated: 2000 gives 4 waves, and fewer than 500 gives
            // none.
            int divValue = monstersPerStage/500;
            
            int maxLevel = 24;
            
            currentStage.waves = new List<Wave> ();
            currentStage.waves = GenerateRandomWaves(divValue, monstersPerStage, lhc);
            // Map numbers wrap every 24 levels: level 0 gives 1, level 23 gives 24 and level 24
            // gives 1 again. The zeros in the format are digit placeholders, so 7 becomes
            // playbg-0007-1.
            int actualLevel = ((level%maxLevel)+1);
            currentStage.backgroundMap = actualLevel.ToString("playbg-0000-1");

            currentStage.frontMap = actualLevel.ToString("playbg-0000-2");

            currentStage.effectFrontMap = actualLevel.ToString("playbg-0000-3");

            //We add the Power Ups available for the Hero.
            currentStage.stagePowerUps = SetStagePowerUps();
            return currentStage;
        }


        /// <summary>
        /// Every wave gets the same groups: for each monster config entry, the per-wave share times
        /// the truncated percent, over 100. With 2000 monsters in 4 waves, a 30 percent entry gives
        /// 500 × 30 / 100 = 150. A wavesNumber of 0 returns an empty list before any division
        /// happens.
        /// </summary>
        public static List<Wave> GenerateRandomWaves (int wavesNumber, int monstersPerLevel, LevelConfig.LevelHordesConfig lhc)
        {
            Wave wave;
            List<Wave> wavesList = new List<Wave>();
            
            for (int i = 0; i < wavesNumber; i++) 
            {
                wave = new Wave ();
                wave.duration = 5; //BaseLevelBaseIfeel
                wave.preparationTime = 2; //BaseLevelBaseIfeel
                
                wave.monsterList = new List<MonsterWave>();
                for (int j = 0; j < lhc.levelMonsterConfig.Count; j++) {
                    // The named child of the MonsterTypes entity is converted again for each wave
                    // and entry, so every group gets its own MonsterType object.
                    wave.monsterList.Add(new MonsterWave(((monstersPerLevel/wavesNumber) * (int)(lhc.levelMonsterConfig[j].percent)/100) , ConvertMonsterTypeFromEntityToClass(EntitySystem.FindEntity("MonsterTypes").FindChild(lhc.levelMonsterConfig[j].monsterName))));
                }
                wavesList.Add (wave);
            }
            return wavesList;            
        }

        /// <summary>
        /// Only map names and hero position are copied; waves is an empty list, effectFrontMap
        /// stays empty and the hero's z is fixed at 1.
        /// </summary>
        public static Stage ConvertStageFromEntityToClass (IEntity entity)
        {
            Stage currentStage = new Stage();
            currentStage.waves = new List<Wave>();
            currentStage.backgroundMap = entity.Get<IMap>().BackgroundMap;
            currentStage.frontMap = entity.Get<IMap>().FrontMap;
            currentStage.heroPosition = new Vector3(entity.Get<IMap>().HeroInitialPositionX, entity.Get<IMap>().HeroInitialPositionY, 1);

            return currentStage;
        }

        public static MonsterType ConvertMonsterTypeFromEntityToClass (IEntity entity)
        {
            MonsterType newMonsterType = new MonsterType();
            newMonsterType.hp = entity.Get<IMonsterTypeChars>().Hp;
            newMonsterType.damage = entity.Get<IMonsterTypeChars>().Damage;
            newMonsterType.speed = entity.Get<IMonsterTypeChars>().Speed;
            newMonsterType.monsterMaterial = entity.Get<IMonsterTypeChars>().MonsterMaterial;
            newMonsterType.monsterMesh = entity.Get<IMonsterTypeChars>().MonsterMesh;
            newMonsterType.xp = entity.Get<IMonsterTypeChars>().Xp;
            newMonsterType.id = -1;
            // Ids follow the exact, case-sensitive material name: Green gives 0, Yellow 1, Red 2,
            // and anything else -1.
            if(newMonsterType.monsterMaterial == "Green")
                newMonsterType.id = 0;
            if(newMonsterType.monsterMaterial == "Yellow")
                newMonsterType.id = 1;
            if(newMonsterType.monsterMaterial == "Red")
                newMonsterType.id = 2;
            
            return newMonsterType;
        }

        /// <summary>
        /// The monster list starts empty; only the timing comes from the entity's IPreparation.
        /// </summary>
        public static Wave ConvertWaveFromEntityToClass (IEntity entity)
        {
            Wave newWave = new Wave ();
            newWave.monsterList = new List <MonsterWave>();
            newWave.preparationTime = entity.Get<IPreparation>().PreparationTime;
            newWave.duration = entity.Get<IPreparation>().Duration;
            return newWave;
        }


        public static int SetHeroCoins()
        {
            IEntity stats = EntitySystem.FindEntity("Stats");
            return stats.FindChild("Coins").Get<IStat>().Value;
        }

        /// <summary>
        /// For logic levels 2 to 5 the saved selection is overwritten with a fixed list that grows
        /// by one name per level; other levels use whatever is stored. Names map to slots by index,
        /// and an empty name leaves its slot null.
        /// </summary>
        public static PowerUp[] SetStagePowerUps()
        {

            IEntity stats = EntitySystem.FindEntity("Stats").FindChild("PowerUpsUsed");
            if(logicLevel == 2)
                stats.Get<ISelectedPowerUps>().PowerUps = new string[] {"Shield", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty};
            else if(logicLevel == 3)
                stats.Get<ISelectedPowerUps>().PowerUps = new string[] {"Shield", "Heal", string.Empty, string.Empty, string.Empty, string.Empty};
            else if(logicLevel == 4)
                stats.Get<ISelectedPowerUps>().PowerUps = new string[] {"Shield", "Heal", "Slow", string.Empty, string.Empty, string.Empty};
            else if(logicLevel == 5)
                stats.Get<ISelectedPowerUps>().PowerUps = new string[] {"Shield", "Heal", "Slow", "Fireball", string.Empty, string.Empty};

            string[] powerUpNameList = stats.Get<ISelectedPowerUps>().PowerUps;

            PowerUp[] powerUpList = new PowerUp[6];
            for (int i = 0; i < powerUpNameList.Length; i++) {
                if(powerUpNameList[i]!=string.Empty)
                    powerUpList[i] = PowerUpLogic.ConvertPowerUpFromEntityToClass (powerUpNameList[i]);
                else powerUpList[i] = null;
            }
            
            return powerUpList;
        }

        static StageLogic ()
        {
            
        }
    }
}
