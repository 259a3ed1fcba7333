using Talvovik.EntitySystem;
namespace Talvovik.Mechanics
{
/// <summary>
/// Cost paid out of a stat. MinValue is the amount taken off the stat.
/// </summary>
public class BaseConsumable : BaseRequirement, IEntityComponent, IConsumable
    {
        public BaseConsumable()
        {
        }

        public BaseConsumable(string stat, RuleType rule, int min, int max) : 
            base(stat, rule, min, max)
        {
        }

        public IRequirement AsRequirement()
        {
            // As a requirement, a cost means the stat must hold at least MinValue.
            return new BaseRequirement(this.Stat, RuleType.ATLEAST, this.MinValue, 0);
        }
    }
}
