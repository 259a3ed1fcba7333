/*
 * An entity component holding the array of selected power-up names, in which an empty string marks
 * a free slot.
 */
using Talvovik.EntitySystem;

namespace BrareRix.Components
{
    public class SelectedPowerUps : EntityComponent, IEntityComponent, ISelectedPowerUps
    {
        #region Constructors

        public SelectedPowerUps()
        {
            // Six slots by default, with four filled and the last two free.
            this.PowerUps = new string[6] { "Fireball", "Shield", "Heal", "Slow", string.Empty, string.Empty };
        }

        public SelectedPowerUps(string[] powerUps)
        {
            this.PowerUps = powerUps;
        }

        #endregion

        #region Properties

        public static readonly string POWERUPS = "PowerUps";

        public string[] PowerUps
        {
            get { return Get<string[]>(POWERUPS); }
            set { Set<string[]>(POWERUPS, value); }
        }
        #endregion
    }
}
