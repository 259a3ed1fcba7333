/*
 * Keeps a global registry of entities in static state. CreateEntity builds an Entity, indexes it
 * by name and by component type in one composite index, then raises OnNewEntity. Lookups pass
 * their key to that index. A string finds an entity by name, and a Type finds entities holding a
 * component stored under that type's Name. RemoveEntity unindexes and raises OnRemoveEntity, while
 * Clear empties the index without raising any event.
 */
using System;
using System.Collections.Generic;

namespace Talvovik.EntitySystem
{
    /// <summary>
    /// Sistema que gerencia todas as entidades do game
    /// </summary>
    public class EntitySystem
    {
        
        /// <summary>
        /// Evento disparado sempre que uma nova entidade é criada
        /// </summary>
        private static EventHandler<EventArgs> onNewEntity;

        public static event EventHandler<EventArgs> OnNewEntity
        {
            add { onNewEntity += value; }
            remove { onNewEntity -= value; }
        }

        private static EventHandler<EventArgs> onRemoveEntity;

        public static event EventHandler<EventArgs> OnRemoveEntity
        {
            add { onRemoveEntity += value; }
            remove { onRemoveEntity -= value; }
        }

        /// <summary>
        /// The static initialiser builds this index once, with the same two sub-indexes Entity uses
        /// for its children, and every caller of this class shares it.
        /// </summary>
        private static IEntityIndex indexDb = SetUpIndex();
        
        private static IEntityIndex SetUpIndex()
        {
            CompositeIndex result = new CompositeIndex();
            result.AddIndex(typeof(String).Name, new IndexByString());
            result.AddIndex(typeof(IEntityComponent).GetType().Name, new IndexByComponent());
            return result;
        }

        private static void triggerOnNew(IEntity entity)
        {
            if(onNewEntity != null) {
                // Handlers receive the entity as sender and null as the event data.
                onNewEntity(entity, null);
            }
        }

        private static void triggerOnRemove(IEntity entity)
        {
            if(onRemoveEntity != null)
            {
                onRemoveEntity(entity, null);
            }
        }

        public static IEntity CreateEntity(String name)
        {
            IEntity entity = new Entity(name);
            indexDb.Index(entity);
            triggerOnNew(entity);
            return entity;
        }

        public static IEntity FindEntity(Object key)
        {
            return indexDb.Find(key);
        }

        public static ICollection<IEntity> FindAllEntities(Object key)
        {
            return indexDb.FindAll(key);
        }

        public static ICollection<IEntity> FindAllEntities<T>() where T : IEntityComponent
        {
            return FindAllEntities(typeof(T));
        }

        /// <summary>
        /// An IEntity key is used directly. Any other object fails the cast and is looked up
        /// instead; for example, a name string resolves to the entity indexed under that name. A
        /// null key casts to a null IEntity, so the method returns false.
        /// </summary>
        public static bool RemoveEntity(Object key)
        {
            IEntity result = null;
            try
            {
                //Pode ser uma entidade então passa a entidade pra montar o indice
                result = (IEntity)key;
                
            }catch(InvalidCastException)
            {
                //Não é entidade pode ser uma chave de consulta
                result = indexDb.Find(key);
            }

            if (result != null)
            {
                indexDb.UnIndex(result);
                triggerOnRemove(result);
                return true;
            }
            return false;
        }

        public static void Clear()
        {
            indexDb.Clear();
        }
    }
}
