/*
 * Entity component contract holding two float timing values, PreparationTime and Duration.
 */
using Talvovik.EntitySystem;

namespace BrareRix.Components
{
	public interface IPreparation : IEntityComponent
	{
        float PreparationTime { get; set; }
        float Duration { get; set; }
	}
}
