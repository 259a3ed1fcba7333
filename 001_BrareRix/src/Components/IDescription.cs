/*
 * Entity component contract exposing a readable and writable text value.
 */
using Talvovik.EntitySystem;

namespace BrareRix.Components
{
	public interface IDescription : IEntityComponent
	{
		string Text {get;set;}
	}
}
