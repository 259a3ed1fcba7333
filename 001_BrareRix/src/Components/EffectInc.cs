/*
 * An entity component pairing a stat id with an integer increment; PowerUpLogic turns it into a
 * HeroHpMod only when StatId is HeroHp and the entity has no EffectFactor.
 */
using Talvovik.EntitySystem;

namespace BrareRix.Components
{
    public class EffectInc : EntityComponent, IEntityComponent, IEffectInc
    {
        #region Constructors

        public EffectInc()
            : this(string.Empty,0)
        {
        }

        public EffectInc(string statid, int inc)
        {
            this.StatId = statid;
            this.Inc = inc;
        }

        #endregion

        #region Properties

        /// <summary>
        /// These key strings are what Get and Set store the two values under.
        /// </summary>
        public static readonly string STATID = "StatId";
        public static readonly string INC = "Inc";

        public string StatId
        {
            get { return Get<string>(STATID); }
            set { Set<string>(STATID, value); }
        }

        public int Inc
        {
            get { return Get<int>(INC); }
            set { Set<int>(INC, value); }
        }
        #endregion
    }
}
