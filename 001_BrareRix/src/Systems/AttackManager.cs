using BrareRix.Classes;
using System.Collections.Generic;
using UnityEngine;

namespace BrareRix.Systems
{
    public class AttackManager
    {
        public AttackManager()
        {
            
        }

        /// <summary>
        /// Removes monsters whose hp drops to zero or below, gives the hero their xp and returns how
        /// many died.
        /// </summary>
        public static int KillEnemiesInPosition(Vector3 clickedPos, int damage, Hero heroe, IList<Monster> monsters)
        {
            int kills = 0;
            float hRadius = heroe.GetActionRadius();

            // All monsters spawn at z = 1, so the touch is placed on that plane for the distance
            // test.
            clickedPos.z = 1; // Constant, touch doesn't have Z axis coordinates and all monsters have Z = 1f

            for (int i = 0; i < monsters.Count; i++)
            {
                // Distance Without sqrt
                if (Vector3.SqrMagnitude(clickedPos - monsters[i].position) < hRadius * hRadius)
                {
                    monsters[i].hp -= damage;
                    if (monsters[i].hp <= 0)
                    {
                        heroe.ChangeExperience(monsters[i].xp);
                        // After RemoveAt the index is stepped back so the next monster is not
                        // skipped.
                        monsters.RemoveAt(i);
                        kills += 1;
                        i--;
                    }
                }
            }
            // A touch inside the radius around the hero also hurts the hero, at five times the
            // damage.
            if (Vector3.SqrMagnitude(clickedPos - heroe.position) < hRadius * hRadius)
            {
                heroe.RecieveDamage(-damage*5);
            }

            // Affect hero with kills
            heroe.AddKills(kills);

            return kills;
        }

        public static int KillEnemiesInPosition(Vector3 clickedPos ,Hero heroe, IList<Monster> monsters)
        {
            return KillEnemiesInPosition(clickedPos, heroe.GetHeroDamage(), heroe, monsters);
        }
    }
}
