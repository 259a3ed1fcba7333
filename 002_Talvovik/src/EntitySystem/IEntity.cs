/*
 * Declares an entity with a name and a Guid that sits in a parent/child tree and holds components.
 * It raises events when its parent, children or components change. Components can be added,
 * checked, fetched and removed by generic type, by Type object or by type name string.
 */
using System;
using System.Collections.Generic;

namespace Talvovik.EntitySystem
{
    public interface IEntity
    {
        event EventHandler<ParentChangedEventArgs> ParentChanged;
        event EventHandler<ChildChangedEventArgs> ChildsChanged;
        event EventHandler<ComponentChangedEventArgs> ComponentChanged;

        String Name { get; }
        Guid ID { get; }

        #region Hieracrhy
        /// <summary>
        /// Parent has a setter as well as the Atach and Deatach methods, so the tree can be changed
        /// from either side.
        /// </summary>
        IEntity Parent { get; set; }
        IEntity[] Childs { get; }
        int childCount { get; }

        IEntity GetChild(int index);
        IEntity FindChild(String name);
        ICollection<IEntity> FindChild<T>() where T : IEntityComponent;

        bool IsChildOf(IEntity parent);


        void Atach(IEntity child);
        void Deatach(IEntity child);

        void DeatachChildren();

        #endregion

        #region Components

        IEntityComponent[] Components { get; }

        String[] ComponentsTypes { get; }


        /// <summary>
        /// The new() constraint lets this overload create the component itself, while the next
        /// overload takes an existing instance.
        /// </summary>
        T Add<T>() where T : IEntityComponent, new();
        T Add<T>(T component) where T : IEntityComponent;
        IEntityComponent Add(Type t, IEntityComponent component);

        bool Contains<T>() where T : IEntityComponent;
        bool Contains(String type);
        bool Contains(Type type);

        T Get<T>() where T : IEntityComponent;
        IEntityComponent Get(String type);
        IEntityComponent Get(Type type);

        bool Remove<T>() where T : IEntityComponent;
        bool Remove(String type);
        bool Remove(Type type);

        #endregion
    }




}
