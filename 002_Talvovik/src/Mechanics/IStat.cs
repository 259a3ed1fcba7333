/*
 * A component carrying one integer stat value that can be read and written.
 */
using Talvovik.EntitySystem;

namespace Talvovik.Mechanics
{
    public interface IStat : IEntityComponent
    {
        int Value { get; set; }
    }

}
