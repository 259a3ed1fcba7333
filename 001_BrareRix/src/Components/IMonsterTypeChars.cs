/*
 * Entity component contract for a monster type: integer Hp, Damage and Xp, a double Speed, and
 * mesh and material names.
 */
using Talvovik.EntitySystem;

namespace BrareRix.Components
{
	public interface IMonsterTypeChars : IEntityComponent
	{
		int Hp { get; set; }
        int Damage { get; set; }
        double Speed { get; set; }
        int Xp { get; set; }
		string MonsterMesh { get; set; }
        string MonsterMaterial { get; set; }
	}
}
