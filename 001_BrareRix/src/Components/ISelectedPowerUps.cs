/*
 * Entity component contract that holds the selected power-ups as a settable string array.
 */
using Talvovik.EntitySystem;

namespace BrareRix.Components
{
	public interface ISelectedPowerUps : IEntityComponent
	{
        string[] PowerUps { get; set; }
	}
}
