/*
 * Keeps the player's level, total kills and total XP in a static Stats object that is loaded from
 * and written back to children of the Stats entity. LoadStats must run first, because GetStage,
 * NextStage and SaveStats all read the static field, which is null before that. SaveStats raises
 * onStatsChange with the Stats entity after writing.
 */
using UnityEngine;
using Talvovik.EntitySystem;
using Talvovik.Mechanics;
using BrareRix.Classes;

namespace BrareRix.Systems
{
    public class StateLogic
    {
        // A delegate type for hooking up change notifications.
        public delegate void StatsChanged(IEntity stat);
        public static StatsChanged onStatsChange;

        public static BrareRix.Classes.Stats stats;

        public static Stats LoadStats()
        {
            IEntity statsEntity = EntitySystem.FindEntity("Stats");
            stats = new Stats();
            stats.lastLeveL = statsEntity.FindChild("Level").Get<IStat>().Value;
            stats.totalKills = statsEntity.FindChild("Kills").Get<IStat>().Value;
            stats.totalXP = statsEntity.FindChild("Xp").Get<IStat>().Value;

            return stats;
        }

        public static int GetStage(){
            return stats.lastLeveL;
        }

        public static int NextStage() {
            // Post-increment: returns the level before advancing, so a stored 3 returns 3 and
            // leaves 4.
            return stats.lastLeveL++;
        }

        /// <summary>
        /// Aqui guardamos las stats del jugador
        /// </summary>
        /// <param name="heroe"></param>
        public static void SaveStats ( Hero heroe )
        {
            // Totals are added to, so saving the same hero twice counts its kills and XP twice.
            stats.totalKills += heroe.GetKills();
            stats.totalXP += heroe.GetExperience();

            //Stats
            IEntity s = EntitySystem.FindEntity("Stats");
            s.FindChild("Level").Get<IStat>().Value = stats.lastLeveL;
            s.FindChild("Kills").Get<IStat>().Value = stats.totalKills;
            s.FindChild("Xp").Get<IStat>().Value = stats.totalXP;

            //Monedas: NO Guardamos las monedas ya que se gastan y no se consiguen nuevas monedas

            //PowerUpsAchivements
            IEntity powerUpAchiv = s.FindChild("PowerUpAchievements");

            for (int i = 0; i <heroe.powerUpsUsedInStage.Count; i++)
            {
                IEntity powerUpAux = powerUpAchiv.FindChild(heroe.powerUpsUsedInStage[i].elementName);

                // Power-ups whose elementName has no achievement child are skipped.
                if(powerUpAux!=null){
                    powerUpAux.FindChild("TimesUsed").Get<IStat>().Value += heroe.powerUpsUsedInStage[i].usageNumber;  
                    powerUpAux.FindChild("EnemiesKilled").Get<IStat>().Value += heroe.powerUpsUsedInStage[i].enemiesKilled;    
                }
            }

            if (onStatsChange != null)
            {
                onStatsChange(s);
            }
        }
    }
}
