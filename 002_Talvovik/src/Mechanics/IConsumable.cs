/*
 * A component that is also a requirement, with AsRequirement returning an IRequirement view.
 */
using Talvovik.EntitySystem;

namespace Talvovik.Mechanics
{
    public interface IConsumable : IEntityComponent, IRequirement 
    {
        IRequirement AsRequirement();
    }

}
