/*
 * A stat component holding one integer under the key "Value". Every assignment, including the one
 * in the constructor, fires PropertyChanged["Value"] and then Any, and AchievementSystem watches
 * these events.
 */
using System;
using Talvovik.EntitySystem;

namespace Talvovik.Mechanics
{
    public class BaseStat : EntityComponent, IEntityComponent, IStat
    {
        public static readonly String VALUE = "Value";

        public BaseStat()
        {
            this.Value = 0;
        }

        public BaseStat(int statValue)
        {
            this.Value = statValue;
        }

        public int Value
        {
            get
            {
                return Get<int>(VALUE);
            }
            set
            {
                Set<int>(VALUE, value);
            }
        }
    }
}
