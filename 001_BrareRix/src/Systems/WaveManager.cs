/*
 * Spawns a stage's waves of monsters on a timer and keeps the live monster list that the rest of
 * the game reads and edits. The constructor sums all monster quantities and gives each distinct
 * monster type id a dense index from 0, which spawned monsters carry as monsterType. Update counts
 * down to the next wave, GenerateWave creates that wave's monsters and lowers the not-yet-spawned
 * count, and SetMonsterPosition places them in random clusters around the origin.
 */
using Talvovik;
using BrareRix.Classes;
using System.Collections.Generic;
using UnityEngine;

namespace BrareRix.Systems
{
    public class WaveManager
    {

        #region Attributes
        private List<Monster> monsterList;
        private IList<Wave> wavesList;
        /// <summary>
        /// Index of the next wave to spawn; it equals the wave count once all waves are spawned.
        /// </summary>
        private int actualWave;
        private float nextWaveTime;
        /// <summary>
        /// Counts monsters not yet spawned, not monsters alive.
        /// </summary>
        private int totalMonsters;
        private int totalMonstersTypes;
        /// <summary>
        /// Maps a monster type id to its dense index; monstersTypes maps that index back to the
        /// type.
        /// </summary>
        private Dictionary<int, int> monstersTypesTraductions;
        private Dictionary<int,MonsterType> monstersTypes;
        public delegate void MonstersRemainingChange(int remainingMonsters);
        public MonstersRemainingChange onMonstersRemianingChange;

        private System.Random random = new System.Random();
        /// <summary>
        /// Kept between calls, so monsters after the first of each group of five reuse the last
        /// cluster centre.
        /// </summary>
        private Vector3 clusterPosition; 
        private float distanceIncrement;
        private Vector2 xRandom;
        private Vector2 yRandom;
        #endregion 

        #region Constructors
        public WaveManager(IList<Wave> waves)
        {
            monsterList = new List<Monster>();
            wavesList = waves;
            actualWave = 0;
            // The list must be non-empty, and the first wave waits only its preparationTime.
            nextWaveTime = waves[0].preparationTime;

            totalMonsters = 0;
            totalMonstersTypes = 0;

            monstersTypesTraductions = new Dictionary<int, int>();
            monstersTypes = new Dictionary<int, MonsterType>();

            // Recorrem totes les Waves
            for (int i = 0; i < waves.Count; i++ )
            {
                // De les Waves recorrem la seva llista de monsters
                for (int j = 0; j < waves[i].monsterList.Count; j++)
                {
                    totalMonsters += waves[i].monsterList[j].quantity;
                    // Si encara no hâ vist mai aquest tipus de monstre, el mapejem i el guardem.
                    if (!monstersTypesTraductions.ContainsKey(waves[i].monsterList[j].type.id))
                    {
                        // Indices follow first appearance, so type ids 7, 3, 7 map 7 to 0 and 3 to
                        // 1, giving two types.
                        monstersTypesTraductions[waves[i].monsterList[j].type.id] = totalMonstersTypes;
                        monstersTypes[totalMonstersTypes] = waves[i].monsterList[j].type;
                        totalMonstersTypes++;
                    }
                }
            }

            totalMonstersTypes = monstersTypesTraductions.Count;               
            
        }
        #endregion
        
        #region Public Methods
        // S'ha de cridar regularment per a comrpovar si s'ha d'afegir una nova wave.
        public void Update(float time)
        {
            // Nothing happens after the last wave, because actualWave then equals the count.
            if(actualWave + 1 <= wavesList.Count)
            {
                nextWaveTime -= time;
                // At most one wave spawns per call, and any overshoot below zero is dropped when
                // UpdateActualWave sets the next timer. With a preparationTime of 5, Update(3)
                // leaves 2, and the next Update(3) reaches -1 and spawns wave 0.
                if(nextWaveTime < 0)
                {
                    GenerateWave(wavesList[actualWave]);
                    UpdateActualWave();
                }
            }
        }
        #endregion
       
        #region Accessors
        public int GetRemainingMonsters()
        {
            return totalMonsters;
        }

        public float GetTimeForNextWave()
        {
            return nextWaveTime;
        }

        public IList<Monster> GetMonsterList()
        {
            return monsterList;
        }

        public int GetMonsterTypesNumber()
        {
            return totalMonstersTypes;
        }
        public MonsterType GetMonsterTypeFromTranslatedId(int id)
        {
            // Dictionary indexer: an index outside 0 to one less than the type count throws
            // KeyNotFoundException.
            return monstersTypes[id];
        }
        #endregion

        #region Private Methods
        // Guardem les noves waves dels monstres
        private void GenerateWave(Wave wave)
        {
            // One dominant side, 0 to 3, is drawn per wave and shared by all of that wave's
            // clusters.
            int ladoDominante = random.Next(0,4);
            // Look for every monster type
            for (int j = 0; j < wave.monsterList.Count; j++)
            {
                MonsterType mType = wave.monsterList[j].type;
                // Add the proper quantity of monsters
                for (int k=0; k < wave.monsterList[j].quantity; k++)
                {
                    // New monster
                    Monster m = new Monster();

                    // Monster Attributes
                    m.hp = mType.hp;
                    m.monsterType = monstersTypesTraductions[mType.id];
                    m.damage = mType.damage;
                    m.xp = mType.xp;
                    m.speed = mType.speed;
                        
                    // Position the monster
                    SetMonsterPosition(m, k, ladoDominante);


                    monsterList.Add(m);
                }
                // Lowered per entry after its monsters are added, so the callback receives the
                // count still to spawn.
                totalMonsters -= wave.monsterList[j].quantity;
            }
            if (onMonstersRemianingChange != null)
            {
                onMonstersRemianingChange(totalMonsters);
            }
        }

        private void SetMonsterPosition(Monster monster, int monsterNumber, int ladoDominante)
        {
            // Create a new cluster every 5 monsters
            if (monsterNumber % 5 == 0)
            {
                int minAng;
                int maxAng;
                int clusterAngleRange;
                // A new cluster starts at k = 0, 5, 10 and so on, counted within each monster
                // entry. Nine times in ten the quadrant is the dominant side or the one after it;
                // otherwise it is two or three past it, wrapped by % 4.
                int lado = random.Next(0,100);
                // 10% Apply to opposite side
                if (lado < 10)
                {
                    clusterAngleRange = random.Next(ladoDominante+2, ladoDominante + 4);
                }
                else
                {
                    clusterAngleRange = random.Next(ladoDominante, ladoDominante + 2);
                }
                clusterAngleRange %= 4;
                // Random.Next excludes its upper bound, so for quadrant 1 the angle is 45 to 134
                // degrees.
                minAng= -45 + 90*clusterAngleRange;
                maxAng = -45 + 90 * (clusterAngleRange + 1);

                int angle = random.Next(minAng, maxAng);

                float meanDistance = clusterAngleRange == 1 ? 71 : 125.5f;
                meanDistance = clusterAngleRange == 3 ? 71 : meanDistance;

                int clusterRadius = (int)(meanDistance / 2.0f);

                // Integer division gives 34, so every cluster centre lies 34 units from the
                // origin, with z 0.
                clusterRadius = 1882 / 55;

                clusterPosition = new Vector3(clusterRadius * Mathf.Cos(angle * Mathf.PI / 180.0f), clusterRadius * Mathf.Sin(angle * Mathf.PI / 180.0f));
            }

            int randomAngle = random.Next(0,360);
            // Each monster is offset from the centre by -10 to 9 units at a random whole-degree
            // angle; a negative distance points the opposite way.
            int randomDistance = random.Next(-10, 10);
            Vector3 posicion = new Vector3(randomDistance * Mathf.Cos(randomAngle * Mathf.PI / 180.0f), randomDistance * Mathf.Sin(randomAngle * Mathf.PI / 180.0f));

            monster.position.x = clusterPosition.x + posicion.x;
            monster.position.y = clusterPosition.y + posicion.y;
            // z is fixed at 1, the same plane AttackManager puts touch positions on.
            monster.position.z = 1;

        }

        // Change the wave to the next one
        private void UpdateActualWave()
        {
            actualWave++;
            if (actualWave < wavesList.Count)
            {
                // Later waves wait their own duration plus preparationTime; after the last wave
                // the timer is set to -1.
                nextWaveTime = wavesList[actualWave].duration + wavesList[actualWave].preparationTime;
            }
            else
            {
                nextWaveTime = -1;
            }
        }
        #endregion
    }
}
