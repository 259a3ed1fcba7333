/*
 * Indexes entities by the names of the components they hold, keeping one name index per component
 * key. It follows later changes by listening to each indexed entity's ComponentChanged event.
 * Lookups take a Type and use its Name, so FindAll(typeof(IStat)) returns entities that hold a
 * component under the key "IStat". Each per-component index is an IndexByString, which holds
 * entities by name, so two entities that share a name under the same component occupy one slot.
 */
using System;
using System.Collections.Generic;
namespace Talvovik.EntitySystem
{
    public class IndexByComponent : IEntityIndex
    {
        public static readonly ICollection<IEntity> EMPTY_COLLECTION = new List<IEntity>(0);
        private Dictionary<String, IEntityIndex> index;

        public IndexByComponent()
        {
            this.index = new Dictionary<string, IEntityIndex>();
        }

        public void Index(IEntity entity)
        {
            if(entity == null)
            {
                return;
            }

            foreach(String component in entity.ComponentsTypes)
            {
                Index(entity, component);
            }

            // The handler is subscribed after the current components are indexed, so only later
            // additions and removals arrive through OnComponentChanged. UnIndex detaches this
            // handler again.
            entity.ComponentChanged += OnComponentChanged;
        }

        public void Index(IEntity entity, string component)
        {
            IEntityIndex result;
            // A component key seen for the first time gets its own index, created on demand. These
            // indexes stay in place when they become empty.
            if (!index.TryGetValue(component, out result)){
                result = new IndexByString();
                index.Add(component, result);
            }
            result.Index(entity);
        }

        public void UnIndex(IEntity entity)
        {
            if (entity == null)
            {
                return;
            }

            foreach (String component in entity.ComponentsTypes)
            {
                UnIndex(entity, component);
            }
            
            entity.ComponentChanged -= OnComponentChanged;
        }

        public void UnIndex(IEntity entity, string component)
        {
            IEntityIndex result;
            if (index.TryGetValue(component, out result))
            {
                result.UnIndex(entity);
            }
        }

        private void OnComponentChanged(object sender, ComponentChangedEventArgs e)
        {
            if(e.Type == CollectionChangedEventArgs.ChangeType.ADDED)
            {
                Index((IEntity)sender, e.ComponentName);
            }
            else
            {
                UnIndex((IEntity)sender, e.ComponentName);
            }
        }

        public IEntity Find(object key)
        {
            // Returns whichever entity the per-component collection enumerates first, or null when
            // no entity holds the component.
            var iter = FindAll(key).GetEnumerator();
            
            if (iter.MoveNext())
            {
                return iter.Current as IEntity;
            }
            
            return null;
        }

        public ICollection<IEntity> FindAll(object key)
        {
            try
            {
                IEntityIndex result;
                // A key that is not a Type leaves tp null, so tp.Name throws and the catch turns
                // that into the empty collection.
                Type tp = (key as Type);
                if (index.TryGetValue(tp.Name, out result))
                {
                    return result.All();
                }                
                
            }catch(Exception)
            {

            }

            return EMPTY_COLLECTION;
        }

        /// <summary>
        /// Always empty. CompositeIndex.All answers from its own set and does not call this.
        /// </summary>
        public ICollection<IEntity> All()
        {
            return EMPTY_COLLECTION;
        }

        public void Clear()
        {
            foreach(IEntityIndex itIndex in index.Values)
            {
                itIndex.Clear();
            }
            index.Clear();
        }
    }
}
