/*
 * Entity component contract pairing a stat identifier string with an integer Inc value.
 */
using Talvovik.EntitySystem;

namespace BrareRix.Components
{
	public interface IEffectInc : IEntityComponent
	{
		string StatId { get; set; }
        int Inc { get; set; }
	}
    
    
}
