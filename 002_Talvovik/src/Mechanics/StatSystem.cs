/*
 * Creates a globally registered stat entity named statName, attaches it under entity when one is
 * given, and gives it a BaseStat stored under the key "IStat".
 */
using Talvovik.EntitySystem;

namespace Talvovik.Mechanics
{
    public class StatSystem
    {
        
        public static void Add(IEntity entity, out IStat stat, string statName, int value)
        {
            IEntity child = Talvovik.EntitySystem.EntitySystem.CreateEntity(statName);
            if (entity != null)
            {
                entity.Atach(child);
            }
            stat = child.Add<IStat>(new BaseStat(value));
        }
    }
}
