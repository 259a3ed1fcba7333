/*
 * Event data that Entity raises through ChildsChanged. Atach raises it with ADDED and Deatach
 * raises it with REMOVED, and in both cases it carries the child that was attached or detached.
 * The change type itself is held by the base class.
 */
namespace Talvovik.EntitySystem
{
    public class ChildChangedEventArgs : CollectionChangedEventArgs
    {
        /**
        |--------------------------------------------------
        | VARIABLE
        |--------------------------------------------------
        */
        private IEntity child;

        /**
        |--------------------------------------------------
        | CONSTRUCTOR
        |--------------------------------------------------
        */
        public ChildChangedEventArgs(ChangeType type, IEntity child) : base(type)
        {
            this.child = child;
        }

        /**
        |--------------------------------------------------
        | PROPERTIES
        |--------------------------------------------------
        */
        public IEntity Child { get { return child; } }        
    }
}
