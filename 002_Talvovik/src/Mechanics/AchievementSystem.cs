/*
 * Watches a stats entity and calls back when an achievement's requirements are met. It runs
 * RequirementSystem.check over the achievement's requirement children against the stat children,
 * which it finds by name. Each setup method checks once up front, then subscribes one handler to
 * the PropertyChanged.Any event of stat components and another to the stats entity's ChildsChanged
 * event, so stats that are added or removed are followed. The two handlers are closures that refer
 * to each other and to cleanEvents, which unsubscribes both once the achievement completes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Talvovik.EntitySystem;

namespace Talvovik.Mechanics
{
    /// <summary>
    /// Carries the progress that RequirementSystem computes: the mean of the per-requirement
    /// values, each capped at 1.
    /// </summary>
    public class AchievementEventArgs : EventArgs
    {
        private float progress;

        public AchievementEventArgs(float Progress)
        {
            this.progress = Progress;
        }

        public float Progress { get { return progress;  } }
    }

    public class AchievementSystem
    {
        /// <summary>
        /// If the requirements already hold, this returns without subscribing and without calling
        /// action. Only a later change that completes the achievement reaches action, with the
        /// achievement as sender and null event data.
        /// </summary>
        public static void SetOnCompleteAchievement(IEntity achievement, IEntity stats, EventHandler<EventArgs> action)
        {
            // caso a conquista seja null adiciona a conquista
            if (achievement == null)
            {
                return;
            }

            // pega os requisitos da conquista
            ICollection<IRequirement> requirements = null;

            // verifica se a conquista sastisfaz os stats
            if (RequirementSystem.check(achievement, stats, out requirements))
            {
                return;
            }


            // evento de filho
            EventHandler<ChildChangedEventArgs> childHandler = null;

            // evento de componentes
            EventHandler<EventArgs> componentHandler = null;

            // Both handlers are declared null first so that each lambda can capture the other's
            // variable. The lambdas read those variables when they run, and by then both are
            // assigned.
            childHandler = (sender, e) =>
            {
                // caso tenha sido adicionado
                if (e.Type == CollectionChangedEventArgs.ChangeType.ADDED)
                {

                    // caso a conquista tenha sido feito
                    if (RequirementSystem.check(achievement, stats, out requirements))
                    {
                        // The handlers are unsubscribed before action is called, so changes that
                        // action makes to the watched stats do not re-enter them.
                        cleanEvents(stats, childHandler, componentHandler);
                        action(achievement, null);
                    }
                    else if (e.Child.Contains<IStat>())
                    {
                        // A newly added stat child is watched whether or not any requirement names
                        // it. The else branch unwatches a child that is removed from stats.
                        e.Child.Get<IStat>().PropertyChanged.Any += componentHandler;
                    }
                }
                else
                {
                    if (e.Child.Contains<IStat>())
                    {
                        e.Child.Get<IStat>().PropertyChanged.Any -= componentHandler;
                    }
                }

            };

            componentHandler = (sender, e) =>
             {
                 // caso a conquista tenha sido feito
                 if (RequirementSystem.check(achievement, stats, out requirements))
                 {
                     cleanEvents(stats, childHandler, componentHandler);
                     action(achievement, null);
                 }
             };

            // colocando os eventos
            foreach (IRequirement requirement in requirements)
            {
                // At this point requirements holds the list that failed the initial check, so only
                // the stats those requirements name get the component handler. A stat that is
                // missing at setup is picked up when it is later attached to stats.
                IEntity childStat = stats.FindChild(requirement.Stat);
                if (childStat != null && childStat.Contains<IStat>())
                {
                    childStat.Get<IStat>().PropertyChanged.Any += componentHandler;
                }
            }

            // The ChildsChanged handler is subscribed last, after every stat handler is in place.
            stats.ChildsChanged += childHandler;

        }

        /// <summary>
        /// Uses the same wiring as SetOnCompleteAchievement, but action also runs on each watched
        /// change that does not complete the achievement, carrying the current progress. For
        /// example, ATLEAST 10 against a stat of 5 gives 0.5, and a PRESENT rule whose stat exists
        /// gives 1, so action receives 0.75.
        /// </summary>
        public static void SetOnProgresiveAchievement(IEntity achievement, IEntity stats, EventHandler<AchievementEventArgs> action)
        {
            // caso a conquista seja null adiciona a conquista
            if (achievement == null)
            {
                return;
            }

            // pega os requisitos da conquista
            ICollection<IRequirement> requirements = null;
            
            // verifica se a conquista sastisfaz os stats
            if (RequirementSystem.check(achievement, stats, out requirements))
            {
                return;
            }

            
            // evento de filho
            EventHandler<ChildChangedEventArgs> childHandler = null;

            // evento de componentes
            EventHandler<EventArgs> componentHandler = null;

            childHandler = (sender, e) =>
            {
                // guarda a progresao na variavel
                float progress = 0;

                // caso tenha sido adicionado
                if (e.Type == CollectionChangedEventArgs.ChangeType.ADDED)
                {

                    // caso a conquista tenha sido feito
                    if (RequirementSystem.check(achievement, stats, out requirements, out progress) )
                    {
                        cleanEvents(stats, childHandler, componentHandler);
                        action(achievement, new AchievementEventArgs(progress));
                    }
                    else
                    {
                        if (e.Child.Contains<IStat>())
                        {
                            e.Child.Get<IStat>().PropertyChanged.Any += componentHandler;
                        }

                        // Progress is reported for any added child, even one that is not a stat,
                        // because the check has already run. Removals report nothing.
                        action(achievement, new AchievementEventArgs(progress));

                    }
                }
                else
                {
                    if (e.Child.Contains<IStat>())
                    {
                        e.Child.Get<IStat>().PropertyChanged.Any -= componentHandler;
                    }
                }
            };

            // Fires on any property change of a watched stat, including changes that leave the
            // progress the same.
            componentHandler = (sender, e) =>
            {
                // guarda a progresao na variavel
                float progress = 0;

                // caso a conquista tenha sido feito
                if (RequirementSystem.check(achievement, stats, out requirements, out progress))
                {
                    cleanEvents(stats, childHandler, componentHandler);
                    action(achievement, new AchievementEventArgs(progress));
                }else
                {
                    action(achievement, new AchievementEventArgs(progress));
                }
            };


            // colocando os eventos
            foreach (IRequirement requirement in requirements)
            {
                IEntity childStat = stats.FindChild(requirement.Stat);
                if(childStat != null && childStat.Contains<IStat>())
                {
                    childStat.Get<IStat>().PropertyChanged.Any += componentHandler;
                }
            }

            stats.ChildsChanged += childHandler;

        }

        /// <summary>
        /// Removes the component handler from every current child that holds an IStat. Removing a
        /// delegate that was never added leaves the event unchanged, so children that were never
        /// watched are unaffected.
        /// </summary>
        private static void cleanEvents(IEntity stats, EventHandler<ChildChangedEventArgs> childHandler, EventHandler<EventArgs> componentHandler)
        {
            //remover o hanlder de childs
            stats.ChildsChanged -= childHandler;

            // remove os handlers dos stats
            foreach (IEntity child in stats.Childs)
            {
                if (child.Contains<IStat>())
                {
                    child.Get<IStat>().PropertyChanged.Any -= componentHandler;
                }
            }
        }
    }
}
