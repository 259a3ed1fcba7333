/*
 * Event data for Entity.ParentChanged, raised after the Parent setter has updated both parents. It
 * carries the parent before and after the change.
 */
using System;

namespace Talvovik.EntitySystem
{
    public class ParentChangedEventArgs : EventArgs
    {

        /**
        |--------------------------------------------------
        | VARIABLE
        |--------------------------------------------------
        */
        private IEntity oldParent;
        /// <summary>
        /// Either value may be null. OldParent is null on first attachment, and NewParent is null
        /// when an entity is detached.
        /// </summary>
        private IEntity newParent;

        /**
        |--------------------------------------------------
        | CONSTRUCTOR
        |--------------------------------------------------
        */
        public ParentChangedEventArgs(IEntity oldParent, IEntity newParent){
            this.oldParent = oldParent;
            this.newParent = newParent;
        }

        /**
        |--------------------------------------------------
        | PROPERTIES
        |--------------------------------------------------
        */
        public IEntity NewParent { get { return newParent; } }
        public IEntity OldParent { get { return oldParent; } }
    }
}
