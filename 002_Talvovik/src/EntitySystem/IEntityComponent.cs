/*
 * A component linked to its entity, whose named properties are read and written untyped through
 * the indexer or typed through Get and Set.
 */
using System;
using System.Collections.Generic;

namespace Talvovik.EntitySystem
{
    public interface IEntityComponent
    {
        IEntity Entity { get; set; }

        ICollection<string> PropertyNames { get; }
        object this[string index] { get; set; }

        T Get<T>(String property);
        void Set<T>(String property, T pvalue);

        string ComponentType { get; }
        EventArray PropertyChanged { get; }
    }

}
