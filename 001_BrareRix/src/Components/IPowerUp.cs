/*
 * Entity component contract describing a power-up by name, icon and element, with double Cooldown
 * and Duration, an integer Start and an InApp flag.
 */
using Talvovik.EntitySystem;

namespace BrareRix.Components
{
	public interface IPowerUp : IEntityComponent
	{
		string Name { get; set; }
        string Icon { get; set; }
        double Cooldown { get; set; }
        double Duration { get; set; }
        int Start { get; set; }
        bool InApp { get; set; }
        string Element { get; set; }
	}
}
