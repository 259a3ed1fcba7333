/*
 * Entity component contract pairing a stat identifier string with a double-precision Factor.
 */
using Talvovik.EntitySystem;

namespace BrareRix.Components
{
	public interface IEffectFactor : IEntityComponent
	{
		string StatId { get; set; }
        double Factor { get; set; }
	}
    
    
}
