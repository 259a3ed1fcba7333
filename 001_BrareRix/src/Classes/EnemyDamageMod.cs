using BrareRix.Classes;
using BrareRix.Systems;
using Talvovik.Mechanics;

namespace BrareRix.Classes
{
    /// <summary>
    /// Sets the enemy damage factor; Unapply resets it to 1 rather than dividing out.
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
            heroe.ChangeEnemyDamage(damage);
        }


        public void Unapply()
        {
            Hero heroe = StagePlay.GetStageManager().GetHero();
            // Resets to 1, so overlapping enemy damage mods cancel each other on the first
            // unapply.
            heroe.ChangeEnemyDamage(1);
        }
    }
}
