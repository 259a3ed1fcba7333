/*
 * An IMod that passes its enemy speed factor to the current hero's ChangeEnemySpeed on Apply and
 * the reciprocal of that factor on Unapply.
 */
using BrareRix.Classes;
using BrareRix.Systems;
using Talvovik.Mechanics;

namespace BrareRix.Classes
{
    public class EnemySpeedMod : IMod
    {
        private float speed;

        public EnemySpeedMod(float speedFactor)
        {
            speed = speedFactor;
        }

        public void Apply()
        {
            Hero heroe = StagePlay.GetStageManager().GetHero();
            heroe.ChangeEnemySpeed(speed);
        }


        public void Unapply()
        {
            Hero heroe = StagePlay.GetStageManager().GetHero();
            // Float division, so a factor of 2 gives 0.5 here.
            heroe.ChangeEnemySpeed(1/speed);
        }
    }
}
