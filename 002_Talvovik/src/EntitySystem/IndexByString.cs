using System;
using System.Collections.Generic;

namespace Talvovik.EntitySystem
{
    /// <summary>
    /// One entity per name. The last entity indexed under a name replaces the one before.
    /// </summary>
    public class IndexByString : IEntityIndex
    {
        private Dictionary<String, IEntity> index;

        public IndexByString()
        {
            index = new Dictionary<String, IEntity>();
        }

        public void Index(IEntity entity)
        {
            // Indexing a name that is already present replaces the entity registered under it.
            index[entity.Name] = entity;
        }

        public void UnIndex(IEntity entity)
        {
            if (index.ContainsKey(entity.Name))
            {
                index.Remove(entity.Name);
            }            
        }

        public IEntity Find(object key)
        {
            IEntity entity ;
            // Only exact string keys match. Other key types return null.
            if ((key.GetType() == typeof(String)) && (index.TryGetValue((String)key, out entity)))
            {
                return entity;
            }
            return null;
        }
        public ICollection<IEntity> FindAll(object key)
        {
            return null;
        }

        public ICollection<IEntity> All()
        {
            ICollection<IEntity> arr = new List<IEntity>(index.Values).AsReadOnly();

            return arr;
        }

        public void Clear()
        {
            index.Clear();
        }
    }
}
