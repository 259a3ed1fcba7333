/*
 * Moves every monster straight toward the hero each frame and makes any monster that comes within
 * one unit hit the hero and vanish. All working values live in static fields, so they persist
 * between calls and are shared by every caller.
 */
using BrareRix.Classes;
using System.Collections.Generic;
using UnityEngine;

namespace BrareRix.Systems
{
    public class MonsterAttackManager
    {
        #region Private Variables
        /// <summary>
        /// It is compared against squared distance, so the threshold is 1 * 1 = 1.
        /// </summary>
        private static int MONSTER_ATTACK_DISTANCE = 1;
        private static Vector3 direction;
        private static float speed;
        private static float enemySpeed;
        private static Monster monster;
        private static int monstersNumber;
        private static float xdir;
        private static float ydir;
        private static float zdir;
        private static float x2dir;
        private static float y2dir;
        private static float z2dir;
        private static float distance;
        private static float sqrDistance;

        #endregion
        
        #region constructors
        public MonsterAttackManager()
        {
        }
        #endregion

        #region methods

        // Moves all monsters towards their position
        public static void MoveMonsters(IList<Monster> monsterList, Hero hero, float deltaTime)
        {
            // It is read once per call, so every monster this frame moves with the same enemy
            // speed multiplier.
            enemySpeed = hero.GetEnemySpeed();
            monstersNumber = monsterList.Count;
            for (int i = 0; i < monstersNumber; i++)
            {
                monster = monsterList[i];
                xdir = hero.position.x - monster.position.x;
                ydir = hero.position.y - monster.position.y;
                zdir = hero.position.z - monster.position.z;
                x2dir = xdir * xdir;
                y2dir = ydir * ydir;
                z2dir = zdir * zdir;
                sqrDistance = x2dir + y2dir + z2dir;
                if (sqrDistance < MONSTER_ATTACK_DISTANCE * MONSTER_ATTACK_DISTANCE) // if monster is near hero
                {
                    // An attacking monster is removed, and stepping i and monstersNumber back
                    // makes the loop revisit slot i, which now holds the next monster.
                    MonsterAttack(hero, monster.damage);
                    monsterList.Remove(monster);
                    i--;
                    monstersNumber--;
                }
                else
                {
                    // sqrDistance is at least 1 here, so the division never hits zero.
                    distance = Mathf.Sqrt(sqrDistance);
                    xdir = xdir / distance;
                    ydir = ydir / distance;
                    zdir = zdir / distance;

                    // For a monster at (3,4,1) and the hero at (0,0,1), the unit direction is
                    // (-0.6,-0.8,0); with deltaTime 0.5, speed 2 and multiplier 1 the step is 1,
                    // giving (2.4,3.2,1).
                    speed = deltaTime * (float)monster.speed * enemySpeed;
                    monster.position.x = monster.position.x + (xdir * speed);
                    monster.position.y = monster.position.y + (ydir * speed);
                    monster.position.z = monster.position.z + (zdir * speed);

                    monster.worldMatrix.m03 = monster.position.x;
                    monster.worldMatrix.m13 = monster.position.y;
                    monster.worldMatrix.m23 = monster.position.z;

                    // Writing the monster back keeps the list current even if Monster is a value
                    // type copied out at the top of the loop.
                    monsterList[i] = monster;
                }

            }
        }

        // Attacks the hero if monster is in range
        public static void MonsterAttack(Hero hero, int damage)
        {
            // The monster's damage is passed negated.
            hero.RecieveDamage(-damage);
        }
        #endregion
    }
}
