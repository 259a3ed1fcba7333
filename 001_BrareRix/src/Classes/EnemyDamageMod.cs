/*
 * An IMod that scales the current hero's enemy damage by a stored factor, fetching the hero from
 * StagePlay's stage manager on every call.
 */
using BrareRix.Classes;
using BrareRix.Systems;
using Talvovik.Mechanics;

namespace BrareRix.Classes
{
    /// <summary>
    /// Multiplies the enemy damage factor in; Unapply divides it out.
    /// </summary>
    public class EnemyDamageMod : IMod
    {
        private float damage;

        public EnemyDamageMod(float damageFactor)
        {
            damage = damageFactor;
        }

        public void Apply()
        {
            Hero heroe = StagePlay.GetStageManager().GetHero();
            // Both calls read the hero's enemyDamage at call time, and the factor has to be
            // nonzero for Unapply's division to give a finite value.
            heroe.ChangeEnemyDamage(heroe.enemyDamage * damage);
        }


        public void Unapply()
        {
            Hero heroe = StagePlay.GetStageManager().GetHero();
            heroe.ChangeEnemyDamage(heroe.enemyDamage / damage);
        }
    }
}
