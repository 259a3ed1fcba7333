/*
 * A requirement component whose four fields live in EntityComponent's property dictionary under
 * the static key names. Each setter therefore also fires that key's PropertyChanged event and then
 * Any. RequirementSystem reads Rule to pick a check and Stat to find the stat child by name.
 */
using Talvovik.EntitySystem;

namespace Talvovik.Mechanics
{
    public class BaseRequirement : EntityComponent, IEntityComponent, IRequirement
    {
        public static readonly string STAT = "Stat";

        public static readonly string RULE = "Rule";

        public static readonly string MIN_VALUE = "MinValue";

        public static readonly string MAX_VALUE = "MaxValue";

        /// <summary>
        /// Every key is set here because Get throws MissingFieldException for a key that was never
        /// set. The defaults make a RANGE rule from 0 to int.MaxValue. The base constructor has
        /// already created the dictionary and event array that these setters use.
        /// </summary>
        public BaseRequirement()
        {
            this.Stat = null;
            this.Rule = RuleType.RANGE;
            this.MinValue = 0;
            this.MaxValue = int.MaxValue;
        }

        public BaseRequirement(string stat, RuleType rule, int min, int max)
        {
            this.Stat = stat;
            this.Rule = rule;
            this.MinValue = min;
            this.MaxValue = max;
        }

        public string Stat
        {
            get
            {
                return Get<string>(STAT);
            }

            set
            {
                Set<string>(STAT, value);
            }
        }

        public RuleType Rule
        {
            get
            {
                return Get<RuleType>(RULE);
            }
            set
            {
                Set<RuleType>(RULE, value);
            }
        }

        public int MinValue
        {
            get
            {
                return Get<int>(MIN_VALUE);
            }
            set
            {
                Set<int>(MIN_VALUE, value);
            }
        }

        public int MaxValue
        {
            get
            {
                return Get<int>(MAX_VALUE);
            }
            set
            {
                Set<int>(MAX_VALUE, value);
            }
        }
    }
}
