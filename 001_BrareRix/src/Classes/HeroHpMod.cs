/*
 * An IMod that adds a fixed health amount to the current hero through ChangeHealth; PowerUpLogic
 * also builds it with 0 as its fallback mod.
 */
using BrareRix.Classes;
using BrareRix.Systems;
using Talvovik.Mechanics;

namespace BrareRix.Classes
{
    public class HeroHpMod : IMod
    {
        private int hp;

        public HeroHpMod(int hpIncrement)
        {
            hp = hpIncrement;
        }

        public void Apply()
        {
            Hero heroe = StagePlay.GetStageManager().GetHero();
            heroe.ChangeHealth(hp);
        }


        public void Unapply()
        {
            // No vuelve hacia atras
        }
    }
}
