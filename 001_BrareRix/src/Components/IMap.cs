/*
 * Entity component contract holding two map name strings and the hero's initial X/Y position as
 * floats.
 */
using Talvovik.EntitySystem;

namespace BrareRix.Components
{
	public interface IMap : IEntityComponent
	{
		string BackgroundMap { get; set; }
        string FrontMap { get; set; }
        float HeroInitialPositionX { get; set; }
        float HeroInitialPositionY { get; set; }
	}
}
