/*
 * An IMod that changes the current hero's action radius by a value built from its radius and
 * Hero.HeroBaseActionRadius.
 */
using BrareRix.Classes;
using BrareRix.Systems;
using Talvovik.Mechanics;

namespace BrareRix.Classes
{
    public class HeroActionRadiusMod : IMod
    {
        private float radius;

        public HeroActionRadiusMod(float actionRadius)
        {
            radius = actionRadius;
        }

        public void Apply()
        {
            Hero heroe = StagePlay.GetStageManager().GetHero();
            // Unapply passes the reciprocal of this same expression, so both calls use the base
            // radius as it is at the time of the call.
            heroe.ChangeActionRadius(4 * radius * (1 / (Hero.HeroBaseActionRadius)));
        }


        public void Unapply()
        {
            Hero heroe = StagePlay.GetStageManager().GetHero();
            heroe.ChangeActionRadius(1 / (4 * radius * (1 / (Hero.HeroBaseActionRadius))));
        }
    }
}
