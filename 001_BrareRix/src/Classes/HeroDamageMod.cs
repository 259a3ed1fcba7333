/*
 * An IMod that passes its hero damage factor to the current hero's ChangeHeroDamage on Apply and
 * the reciprocal of that factor on Unapply.
 */
using BrareRix.Classes;
using BrareRix.Systems;
using Talvovik.Mechanics;

namespace BrareRix.Classes
{
    public class HeroDamageMod : IMod
    {
        private float damage;

        public HeroDamageMod(float damageFactor)
        {
            damage = damageFactor;
        }

        public void Apply()
        {
            Hero heroe = StagePlay.GetStageManager().GetHero();
            heroe.ChangeHeroDamage(damage);
        }


        public void Unapply()
        {
            Hero heroe = StagePlay.GetStageManager().GetHero();
            // Float division, so a factor of 1.25 gives 0.8 here.
            heroe.ChangeHeroDamage(1/damage);
        }
    }
}
