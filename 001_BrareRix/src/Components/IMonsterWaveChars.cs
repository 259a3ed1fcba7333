/*
 * Entity component contract whose only data is an integer Quantity for a monster wave.
 */
using Talvovik.EntitySystem;

namespace BrareRix.Components
{
	public interface IMonsterWaveChars : IEntityComponent
	{
        int Quantity { get; set; }
	}
}
