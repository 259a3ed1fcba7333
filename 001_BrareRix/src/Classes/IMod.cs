
/*
 * Contract for effects that can be applied and later undone.
 */
namespace BrareRix.Classes 
{
	public interface  IMod
	{
		void Apply();
		
		void Unapply();
	}
}
