using System;
using System.Collections.Generic;

namespace Talvovik.EntitySystem {
    /// <summary>
    /// Component storing its properties in a dictionary and raising per-property change events
    /// through an EventArray.
    /// </summary>
    public abstract class EntityComponent : IEntityComponent
    {
        private Dictionary<String, Object> values;
        private EventArray eventArray;
        private IEntity entity;


        /// <summary>
        /// Constructor
        /// </summary>
        public EntityComponent()
        {
            this.entity = null;
            values = new Dictionary<String, Object>();
            eventArray = new EventArray(this);
        }

        /// <summary>
        /// Componente vinculado
        /// </summary>
        public IEntity Entity
        {
            get { return entity; }
            set { 
                // One-shot binding: the first value is kept and any later assignment throws, even
                // setting null again.
                if(entity == null)
                {
                    entity = value;
                }
                else
                {
                    throw new NotSupportedException();
                }
            }
        }


        /// <summary>
        /// Componente com todos os attribulos  armazenados
        /// </summary>
        public ICollection<String> PropertyNames { get { return values.Keys; } }

        /// <summary>
        /// Retorna o valor do componente
        /// </summary>
        /// <param name="index"> Index da propriedade do componente</param>
        /// <returns>Valor da proprieade</returns>
        public object this[string index]
        {
            get
            {
                return Get<object>(index);
            }
            set
            {
                Set<Object>(index, value);
            }
        }

        /// <summary>
        /// Retorna o valor do componente tipado
        /// </summary>
        /// <typeparam name="T">Tipo da propriedade</typeparam>
        /// <param name="property">nome da propriedade</param>
        /// <returns>Valor da proprieade</returns>
        public T Get<T>(String property)
        {
            object value;
            if (!values.TryGetValue(property, out value))
            {
                // Reading a property never set throws instead of returning a default. Subclasses
                // set every property in their constructors for this reason.
                throw new MissingFieldException(GetType().Name, property);
            }
            // An unboxing cast: the requested T must match the stored type exactly, so an int
            // cannot be read back as float.
            return (T) value;
        }

        /// <summary>
        /// Define o valor do componente (e a partir disso é disparado os eventos)
        /// </summary>
        /// <typeparam name="T">Tipo da Propriedade</typeparam>
        /// <param name="property">Nome da propriedade</param>
        /// <param name="pvalue">Valor da propriedade</param>
        public void Set<T>(String property, T pvalue)
        {
            try
            {
                // Add throws if the key exists, and then the old value is replaced. The net effect
                // is an upsert.
                values.Add(property, pvalue);
            }catch(ArgumentException)
            {
                values.Remove(property);
                values.Add(property, pvalue);
            }
                       
            // Fires even when the new value equals the old one. The property's own handlers run
            // first, then Any.
            eventArray.FireEvent(property, new EventArgs());
        }

        /// <summary>
        /// retorna o tipo do componente
        /// </summary>
        public string ComponentType
        {
            get
            {
                return GetType().Name;
            }
        }

        public EventArray PropertyChanged
        {
            get { return eventArray ; }
        }
    }
}
