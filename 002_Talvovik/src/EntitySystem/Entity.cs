/*
 * A node in an entity tree that also holds components keyed by type name and raises events when
 * its parent, children or components change. Parent, Atach and Deatach call one another to keep
 * both sides of a link in step. Each guards with a membership or equality test, so the mutual
 * calls stop after one round. Children are kept in a list for order and in a composite index that
 * finds a child by name or by component type. Components live in a dictionary keyed by the names
 * passed in, and their changes are announced so that indexes holding this entity can follow them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Talvovik.EntitySystem
{
    public class Entity : IEntity
    {
        private String name;
        private Guid id;
        private IEntity parent;
        private List<IEntity> childs;
        /// <summary>
        /// IndexByComponent subscribes to each indexed child's ComponentChanged event. Because of
        /// this, a component added to a child after it is attached still becomes findable through
        /// FindChild&lt;T&gt;.
        /// </summary>
        private IEntityIndex childsIndex;
        private Dictionary<String, IEntityComponent> componentsIndex;

        //Parent Changed
        private EventHandler<ParentChangedEventArgs> parentChanged;
        public event EventHandler<ParentChangedEventArgs> ParentChanged
        {
            add { parentChanged += value; }
            remove { parentChanged -= value; }
        }

        //Childs Changed
        private EventHandler<ChildChangedEventArgs> childsChanged;
        public event EventHandler<ChildChangedEventArgs>ChildsChanged
        {
            add { childsChanged += value; }
            remove { childsChanged -= value; }
        }

        //Components Changed
        private EventHandler<ComponentChangedEventArgs> componentChanged;
        public event EventHandler<ComponentChangedEventArgs> ComponentChanged
        {
            add { componentChanged += value; }
            remove { componentChanged -= value; }            
        }
        

        //Constructor
        public Entity(String name)
        {
            this.name = name;
            this.id = Guid.NewGuid();
            this.childs = new List<IEntity>();
            CompositeIndex idx = new CompositeIndex();
            idx.AddIndex(typeof(String).Name, new IndexByString());
            // The key is the class name of a System.Type instance. CompositeIndex computes the
            // same name from any Type key, so the typeof(T) passed by FindChild<T> reaches this
            // sub-index.
            idx.AddIndex(typeof(IEntityComponent).GetType().Name, new IndexByComponent());
            this.childsIndex = idx;
            this.componentsIndex = new Dictionary<string, IEntityComponent>();
        }
        //Name
        public string Name { get { return name; } }

        //ID
        public Guid ID { get { return id; } }

        //Parent
        public IEntity Parent {
            get { return parent; }
            set {
                // The new parent's Atach runs first. Because this field already holds that parent,
                // the Parent assignment inside Atach is a no-op. The old parent's Deatach then
                // removes this entity without resetting Parent, since Parent no longer points
                // there. ParentChanged fires last, after the ChildsChanged events of both parents.
                if (value != parent) {
                    IEntity old = parent;
                    parent = value;
                    
                    if (parent != null)
                    {
                        parent.Atach(this);
                    }
                    if (old != null)
                    {
                        old.Deatach(this);
                    }
                    
                    OnParentChanged(new ParentChangedEventArgs(old, parent));
                }
            }
        }

        //Childs
        public IEntity[] Childs { get {
                return childs.ToArray();
            } }

        //ChildCount
        public int childCount { get { return childs.Count; } }

        //GetChild
        public IEntity GetChild(int index) { return childs[index]; }

        //GetChildByName
        public IEntity FindChild(string name) { return childsIndex.Find(name); }

        //GetChildsWith
        public ICollection<IEntity> FindChild<T>() where T : IEntityComponent { return childsIndex.FindAll(typeof(T)); }

        //IsChileOf(Entity)
        public bool IsChildOf(IEntity parent) { return this.parent == parent; }

        //Atach(Entity)
        public void Atach(IEntity child) {
            // Contains makes Atach idempotent. The child is indexed and listed before child.Parent
            // is set, so the Parent setter's call back into Atach finds it already present. With
            // the order reversed, that inner Atach would add the child first, and the outer call
            // would then list and announce the child a second time.
            if(!childs.Contains(child))
            {
                childsIndex.Index(child);
                childs.Add(child);
                child.Parent = this;
                
                ChildChangedEventArgs args = new ChildChangedEventArgs(CollectionChangedEventArgs.ChangeType.ADDED, child);
                OnChildsChanged(args);
            }
        }

        //Deatach(Entity)
        public void Deatach(IEntity child)
        {
            // The child is removed before child.Parent is cleared, so the setter's call back into
            // Deatach finds it gone and returns. The Parent test leaves a child alone once it has
            // another parent. That is the case when Deatach runs from the child's own Parent
            // setter.
            if(childs.Contains(child))
            {
                childsIndex.UnIndex(child);
                childs.Remove(child);
                if (child.Parent == this)
                {
                    child.Parent = null;
                }
                
                ChildChangedEventArgs args = new ChildChangedEventArgs(CollectionChangedEventArgs.ChangeType.REMOVED, child);
                OnChildsChanged(args);
            }
        }

        //DeatachChilds
        public void DeatachChildren()
        {
            // The loop iterates a snapshot because each Parent = null goes through the setter into
            // Deatach, and Deatach removes entries from childs during the loop.
            ICollection<IEntity> collection = childs.ToArray();

            foreach (IEntity child in collection)
            {
                // Deatach raises REMOVED for each child.
                child.Parent = null;
            }

            // Clears whatever the loop left behind, such as a listed child whose Parent does not
            // point at this entity, without raising events for it.
            childsIndex.Clear();
            childs.Clear();
        }

        //Parent Binding
        private void OnParentChanged(ParentChangedEventArgs args)
        {
            if (parentChanged != null)
            {
                parentChanged(this, args);
            }
        }
        private void OnChildsChanged(ChildChangedEventArgs args)
        {
            if (childsChanged != null)
            {
                childsChanged(this, args);
            }
        }


        //Components
        public IEntityComponent[] Components
        {
            get
            {
                IEntityComponent[] output = new IEntityComponent[componentsIndex.Count];
                componentsIndex.Values.CopyTo(output, 0);
                return output;
            }
        }

        //ComponentsTypes
        public string[] ComponentsTypes
        {
            get
            {
                String[] output = new String[componentsIndex.Keys.Count];
                componentsIndex.Keys.CopyTo(output, 0);
                return output;
            }
        }

        //Add(new type)
        public T Add<T>() where T: IEntityComponent, new()
        {
            return Add<T>(new T());
        }

        //Add(new instance)
        public T Add<T>(T component) where T : IEntityComponent
        {
            return (T) Add(typeof(T), component);
        }

        //Add(new instance, type)
        public IEntityComponent Add(System.Type t, IEntityComponent component)
        {
            // If an entry already exists under the same type name, the existing one wins. The
            // passed component is not stored, its Entity is not set, no event is raised, and the
            // stored component is returned. An EntityComponent lets its Entity be set only once,
            // so adding the same instance to a second entity throws NotSupportedException.
            if(!Contains(t))
            {
                component.Entity = this;
                // Stored under the name of the type argument, not the instance's class. For
                // example, Add<IStat>(new BaseStat(5)) is stored under "IStat", so Get<IStat> and
                // FindChild<IStat> find it but Get<BaseStat> does not.
                componentsIndex.Add(t.Name, component);
                
                ComponentChangedEventArgs args = new ComponentChangedEventArgs(CollectionChangedEventArgs.ChangeType.ADDED, component, t.Name);                
                OnComponentsChanged(args);
            }else
            {
                component = Get(t);
            }
            return component;
        }

        //Contains<T>
        public bool Contains<T>() where T : IEntityComponent
        {
            return componentsIndex.ContainsKey(typeof(T).Name);
        }

        //Contains(String)
        public bool Contains(String type)
        {
            return componentsIndex.ContainsKey(type);
        }

        //Containes(Type)
        public bool Contains(System.Type type) { return componentsIndex.ContainsKey(type.Name); }

        //Get<T>
        public T Get<T>() where T : IEntityComponent
        {
            return (T) Get(typeof(T).Name);
        }
        
        //Get(Type)
        public IEntityComponent Get(System.Type type){
            return Get(type.Name);
        }

        //Get(String)
        public IEntityComponent Get(string type)
        {
            IEntityComponent component;
            // Returns null for an unknown key rather than throwing.
            if (!(componentsIndex.TryGetValue(type, out component))) { component = null; }
            return component;
        }
        
        //Remove(Type)
        public bool Remove<T>() where T : IEntityComponent
        {
            return Remove(typeof(T).Name);
        }
        
        //Remove(System.Type)
        public bool Remove(System.Type type){
            return Remove(type.Name);
        }
        
        //Remove(String)
        public bool Remove(string type)
        {
            IEntityComponent component;
            if(componentsIndex.TryGetValue(type, out component))
            {
                // REMOVED is raised only after the entry is gone, and it carries the removed
                // component so that IndexByComponent can drop this entity from that component's
                // index.
                bool result = componentsIndex.Remove(type);
               if(result) {                                        
                    ComponentChangedEventArgs args = new ComponentChangedEventArgs(CollectionChangedEventArgs.ChangeType.REMOVED, component, type);                
                    OnComponentsChanged(args);
                }
                return result;
          
            }
            return false;
        }

        //Component Binding
        private void OnComponentsChanged(ComponentChangedEventArgs args)
        {
            if(componentChanged != null)
            {
                componentChanged(this, args);   
            }
        }

    }
}
