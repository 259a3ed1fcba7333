/*
 * An entity component pairing a stat id with a double factor; PowerUpLogic turns it into a mod
 * when StatId is HeroDamage, HeroActionRadius, EnemySpeed or EnemyDamage, casting Factor to float.
 */
using Talvovik.EntitySystem;

namespace BrareRix.Components
{
    public class EffectFactor : EntityComponent, IEntityComponent, IEffectFactor
    {
        #region Constructors

        /// <summary>
        /// The default has an empty StatId, which matches none of those ids.
        /// </summary>
        public EffectFactor()
            : this(string.Empty,0)
        {
        }

        public EffectFactor(string statid, double factor)
        {
            this.StatId = statid;
            this.Factor = factor;
        }

        #endregion

        #region Properties

        public static readonly string STATID = "StatId";
        public static readonly string FACTOR = "Factor";

        public string StatId
        {
            get { return Get<string>(STATID); }
            set { Set<string>(STATID, value); }
        }

        public double Factor
        {
            get { return Get<double>(FACTOR); }
            set { Set<double>(FACTOR, value); }
        }
        #endregion
    }
}
