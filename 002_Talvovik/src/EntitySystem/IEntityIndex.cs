/*
 * Index and UnIndex add or drop entities; Find returns one entity for a key and FindAll returns a
 * collection.
 */
using System.Collections.Generic;

namespace Talvovik.EntitySystem
{
    public interface IEntityIndex
    {
        void Index(IEntity entity);
        void UnIndex(IEntity entity);
        IEntity Find(object key);
        ICollection<IEntity> FindAll(object key);
        ICollection<IEntity> All();
        void Clear();
    }
}
