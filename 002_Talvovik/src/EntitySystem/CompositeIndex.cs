/*
 * Combines several entity indexes behind one IEntityIndex. Each entity that is indexed or
 * unindexed is kept in a set of its own and also passed to every registered sub-index. A lookup
 * goes to the one sub-index chosen by the type name of its key. Entity and EntitySystem register
 * an IndexByString under the String type's name, so string keys find an entity by name, and an
 * IndexByComponent under the class name of a Type object, so Type keys find entities by component.
 * AddIndex does not replay entities already indexed, so a sub-index added later sees only entities
 * indexed after it.
 */
using System;
using System.Collections.Generic;

namespace Talvovik.EntitySystem
{
    public class CompositeIndex : IEntityIndex
    {
        public static readonly ICollection<IEntity> EMPTY_COLLECTION = new List<IEntity>(0);

        private HashSet<IEntity> entities;

        /// <summary>
        /// Keyed by type name. Dictionary.Add throws ArgumentException if the same name is
        /// registered twice.
        /// </summary>
        private Dictionary<String, IEntityIndex> indexDb;

        public CompositeIndex()
        {
            this.entities = new HashSet<IEntity>();
            this.indexDb = new Dictionary<string, IEntityIndex>();
        }

        public void AddIndex(string typeName, IEntityIndex index) {
            indexDb.Add(typeName, index);
        }

        public void Index(IEntity entity)
        {
            entities.Add(entity);
            foreach(var index in indexDb.Values)
            {
                index.Index(entity);
            }
        }

        public void UnIndex(IEntity entity)
        {
            entities.Remove(entity);
            foreach (var index in indexDb.Values)
            {
                index.UnIndex(entity);
            }
        }

        private Boolean GetIndex(object key, out IEntityIndex result){
            // The key must be non-null, since key.GetType() throws NullReferenceException on null.
            // If no sub-index is registered for the key's type, Find returns null and FindAll
            // returns the shared empty collection.
            return indexDb.TryGetValue(key.GetType().Name, out result);
        }

        public IEntity Find(object key)
        {
            IEntityIndex index;
            if(GetIndex(key, out index))
            {
                return index.Find(key);
            }
            return null;
        }

        public ICollection<IEntity> FindAll(object key)
        {
            IEntityIndex index;
            if (GetIndex(key, out index))
            {
                return index.FindAll(key);
            }
            return EMPTY_COLLECTION;
        }

        public ICollection<IEntity> All()
        {
            // Returns a read-only snapshot, so later Index or UnIndex calls do not change a list a
            // caller already holds.
            return new List<IEntity>(entities).AsReadOnly();
        }

        public void Clear()
        {
            entities.Clear();
            foreach(var index in indexDb.Values)
            {
                index.Clear();
            }
        }
    }
}
