/*
 * Event data raised through Entity.ComponentChanged when a component is added or removed, carrying
 * the component and the key it was stored under.
 */
namespace Talvovik.EntitySystem
{
    public class ComponentChangedEventArgs : CollectionChangedEventArgs
    {
        /**
        |--------------------------------------------------
        | VARIABLE
        |--------------------------------------------------
        */
        private IEntityComponent component;
        /// <summary>
        /// This is the key the entity stored the component under: the Name of the type passed to
        /// Entity.Add, or the string given to Remove. IndexByComponent indexes by this value, not
        /// by the component's runtime type.
        /// </summary>
        private string componentName;

        /**
        |--------------------------------------------------
        | CONSTRUCTOR
        |--------------------------------------------------
        */
        public ComponentChangedEventArgs(ChangeType type, IEntityComponent component, string name) : base(type)
        {
            this.component = component;
            this.componentName = name;
        }

        /**
        |--------------------------------------------------
        | PROPERTIES
        |--------------------------------------------------
        */
        public IEntityComponent Component { get { return component; }}

        public string ComponentName { get { return componentName; } }

        

    }
}
