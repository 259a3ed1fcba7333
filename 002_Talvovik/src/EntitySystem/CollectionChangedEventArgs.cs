/*
 * Abstract base for the event data entities raise when their collections change. It stores only
 * whether an item was added or removed; the child and component subclasses carry the item itself.
 */
using System;

namespace Talvovik.EntitySystem
{
    public abstract class CollectionChangedEventArgs : EventArgs
    {
        /// <summary>
        /// There are only two cases. Handlers such as IndexByComponent treat anything that is not
        /// ADDED as a removal.
        /// </summary>
        public enum ChangeType
        {
            ADDED,
            REMOVED
        }

        /**
        |--------------------------------------------------
        | VARIABLE
        |--------------------------------------------------
        */
        private ChangeType type;

        /**
        |--------------------------------------------------
        | CONSTRUCTOR
        |--------------------------------------------------
        */
        public CollectionChangedEventArgs(ChangeType type){
            this.type = type;
        }

        /**
        |--------------------------------------------------
        | PROPERTIES
        |--------------------------------------------------
        */
        public ChangeType Type { get { return type; } }
    }
}
