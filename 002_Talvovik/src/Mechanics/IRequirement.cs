/*
 * A component naming a stat and a rule kind, with integer minimum and maximum bounds.
 */
using Talvovik.EntitySystem;

namespace Talvovik.Mechanics
{
    public interface IRequirement : IEntityComponent
    {
        string Stat { get; set; }
        RuleType Rule { get; set; }
        int MinValue { get; set; }
        int MaxValue { get; set; }
    }

    public enum RuleType
    {
        PRESENT,
        RANGE,
        ATLEAST
    }

}
