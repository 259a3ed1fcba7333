/*
 * Covers the entity system's rules that the games build on. Parent and child links keep name and
 * component lookups current and raise ordered events. Loading an existing id merges its children,
 * and an unregistered component throws. Requirements report a progress fraction, and unlocks pay
 * consumables from stats before granting rewards. The registry and RewardSystem.OnReward are
 * static, so each test clears the registry first and removes its listener in finally.
 */
using System;
using System.Collections.Generic;
using BrareRix.Components;
using Talvovik.EntitySystem;
using Talvovik.IO;
using Talvovik.Mechanics;
using Xunit;

namespace Game.Tests
{
    /// <summary>The rules of the entity system and its mechanics that every job rests on.</summary>
    public class MechanicsTests
    {
        /// <summary>
        /// Clears the registry and makes a Stats root with Coins and Kills children holding the
        /// given values.
        /// </summary>
        private static IEntity Stats(int coins, int kills)
        {
            EntitySystem.Clear();
            IEntity stats = EntitySystem.CreateEntity("Stats");
            IStat stat;
            StatSystem.Add(stats, out stat, "Coins", coins);
            StatSystem.Add(stats, out stat, "Kills", kills);
            return stats;
        }

        [Fact]
        public void ChildIndexesFollowComponentsAndParentsAndRaiseTheirEvents()
        {
            EntitySystem.Clear();
            IEntity parent = EntitySystem.CreateEntity("Parent");
            IEntity other = EntitySystem.CreateEntity("Other");
            IEntity child = EntitySystem.CreateEntity("Child");
            List<string> events = new List<string>();
            parent.ChildsChanged += (s, e) => events.Add("child " + e.Type);
            child.ParentChanged += (s, e) => events.Add("parent " + (e.OldParent == null ? "none" : e.OldParent.Name) + ">" + (e.NewParent == null ? "none" : e.NewParent.Name));
            child.ComponentChanged += (s, e) => events.Add("component " + e.Type + " " + e.ComponentName);

            // Setting Parent raises the parent's child ADDED before the child's parent event.
            child.Parent = parent;
            Assert.Same(child, parent.FindChild("Child"));
            Assert.Empty(parent.FindChild<IStat>());
            IStat stat = child.Add<IStat>(new BaseStat(3));
            // A second Add of the same component type keeps and returns the first one, so its
            // value stays 3.
            Assert.Same(stat, child.Add<IStat>(new BaseStat(9)));
            Assert.Same(child, Assert.Single(parent.FindChild<IStat>()));
            // FindEntity with a type searches the registry for any entity holding that component.
            Assert.Same(child, EntitySystem.FindEntity(typeof(IStat)));
            Assert.Null(child.Get<IRequirement>());

            Assert.True(child.Remove<IStat>());
            Assert.Empty(parent.FindChild<IStat>());
            // Atach moves the child: the old parent raises child REMOVED and the child's parent
            // event reads Parent>Other. Other's own child event is not subscribed.
            other.Atach(child);
            Assert.Null(parent.FindChild("Child"));
            Assert.Same(other, child.Parent);
            Assert.True(child.IsChildOf(other));
            // When Atach is called, the child's parent event comes before the parent's child
            // ADDED, the reverse of the Parent setter.
            parent.Atach(child);
            // DeatachChildren raises child REMOVED and leaves the child with no parent.
            parent.DeatachChildren();
            Assert.Null(child.Parent);
            Assert.Equal(new[] { "child ADDED", "parent none>Parent", "component ADDED IStat", "component REMOVED IStat", "child REMOVED", "parent Parent>Other", "parent Other>Parent", "child ADDED", "child REMOVED", "parent Parent>none" }, events);
        }

        [Fact]
        public void LoadingAnExistingIdMergesValuesAndAnUnregisteredComponentThrows()
        {
            EntitySystem.Clear();
            LoaderSystem loader = new LoaderSystem();
            loader.AddType(typeof(IStat), typeof(BaseStat));
            loader.Load("[{\"id\":\"Save\",\"childs\":[{\"id\":\"A\",\"components\":{\"IStat\":{\"Value\":1}}},{\"id\":\"B\",\"components\":{\"IStat\":{\"Value\":2}}}]}]");
            // The second load merges into the existing Save: A keeps 1, B is overwritten with 5,
            // and C is added, for 3 children.
            loader.Load("{\"id\":\"Save\",\"childs\":[{\"id\":\"B\",\"components\":{\"IStat\":{\"Value\":5}}},{\"id\":\"C\",\"components\":{\"IStat\":{\"Value\":7}}}]}");
            IEntity save = EntitySystem.FindEntity("Save");
            Assert.Equal(3, save.childCount);
            Assert.Equal(7, save.FindChild("C").Get<IStat>().Value);
            Assert.Equal(1, save.FindChild("A").Get<IStat>().Value);
            Assert.Equal(5, save.FindChild("B").Get<IStat>().Value);
            // IReward was never mapped with AddType, so the load throws.
            Assert.Throws<KeyNotFoundException>(() => loader.Load("{\"id\":\"X\",\"components\":{\"IReward\":{\"Value\":1}}}"));
            // Loading null returns without throwing.
            loader.Load(null);
        }

        [Fact]
        public void RequirementRulesAndProgress()
        {
            IEntity stats = Stats(3, 8);
            IStat coins = stats.FindChild("Coins").Get<IStat>();
            float progress;
            // With 3 coins against at least 4, progress is 3 / 4 = 0.75.
            Assert.False(RequirementSystem.check(new BaseRequirement("Coins", RuleType.ATLEAST, 4, 0), coins, out progress));
            Assert.Equal(0.75f, progress);
            Assert.True(RequirementSystem.check(new BaseRequirement("Coins", RuleType.ATLEAST, 3, 0), coins, out progress));
            Assert.True(RequirementSystem.check(new BaseRequirement("Coins", RuleType.ATLEAST, 0, 0), coins));
            // RANGE bounds are inclusive, so 3..3 passes for 3.
            Assert.True(RequirementSystem.check(new BaseRequirement("Coins", RuleType.RANGE, 3, 3), coins));
            Assert.False(RequirementSystem.check(new BaseRequirement("Coins", RuleType.RANGE, 4, 9), coins));
            // PRESENT fails when the stat is null.
            Assert.False(RequirementSystem.check(new BaseRequirement("Coins", RuleType.PRESENT, 0, 0), null));

            IEntity achievement = EntitySystem.CreateEntity("Achievement");
            IRequirement requirement;
            RequirementSystem.Add(achievement, out requirement, "Coins", 3);
            RequirementSystem.Add(achievement, out requirement, "Kills", 16);
            ICollection<IRequirement> unmet;
            // Progress averages the requirements: Coins 3 ≥ 3 counts 1 and Kills 8 of 16 counts
            // 0.5, so (1 + 0.5) / 2 = 0.75. Only Kills is unmet.
            Assert.False(RequirementSystem.check(achievement, stats, out unmet, out progress));
            Assert.Equal(0.75f, progress);
            Assert.Equal("Kills", Assert.Single(unmet).Stat);
            RequirementSystem.AddPresent(achievement, out requirement, "Missing");
            // A missing stat adds a zero: (1 + 0.5 + 0) / 3 = 0.5.
            Assert.False(RequirementSystem.check(achievement, stats, out unmet, out progress));
            Assert.Equal(0.5f, progress);
            // A null entity has no requirements and passes.
            Assert.True(RequirementSystem.check((IEntity)null, stats, out unmet));
        }

        [Fact]
        public void ConsumablesArePaidFromStatsOrListedWhenShortAndAnUnlockRewardsOnlyWhenPaid()
        {
            IEntity stats = Stats(10, 0);
            IEntity item = EntitySystem.CreateEntity("Item");
            IConsumable cost;
            ConsumableSystem.Add(item, out cost, "Coins", 4);
            IEntity rewardChild = EntitySystem.CreateEntity("Reward");
            rewardChild.Parent = item;
            // The reward path Owned/Item is built under stats when the reward is paid.
            rewardChild.Add<IReward>(new BaseReward("Owned/Item")).Value = 1;
            List<IReward> rewarded = new List<IReward>();
            Action<RewardEventArgs> listener = e => rewarded.Add(e.Reward);
            RewardSystem.OnReward += listener;
            try
            {
                ICollection<IConsumable> unpaid;
                // With 10 coins the cost of 4 is paid, leaving 6. The reward sets Owned/Item to 1
                // and raises OnReward once.
                Assert.True(UnlockSystem.unlock(item, stats, out unpaid));
                Assert.Equal(6, stats.FindChild("Coins").Get<IStat>().Value);
                Assert.Equal(1, stats.FindChild("Owned").FindChild("Item").Get<IStat>().Value);
                Assert.Single(rewarded);

                stats.FindChild("Coins").Get<IStat>().Value = 3;
                // With 3 coins against a cost of 4, the unlock fails and lists the cost as unpaid.
                // Coins, the reward stat and the event count stay unchanged.
                Assert.False(UnlockSystem.unlock(item, stats, out unpaid));
                Assert.Same(cost, Assert.Single(unpaid));
                Assert.Equal(3, stats.FindChild("Coins").Get<IStat>().Value);
                Assert.Equal(1, stats.FindChild("Owned").FindChild("Item").Get<IStat>().Value);
                Assert.Single(rewarded);

                // Unlocking a null item fails, paying for a null item succeeds with nothing to
                // pay, and paying into null stats fails.
                Assert.False(UnlockSystem.unlock(null, stats, out unpaid));
                Assert.True(ConsumableSystem.Do(null, stats, out unpaid));
                Assert.False(ConsumableSystem.Do(item, null, out unpaid));

                IReward reward = new BaseReward("Owned/Item");
                reward.Value = 5;
                reward.RewardType = RewardType.FIXED;
                // A FIXED reward sets the stat to 5 and does not add it to the earlier 1.
                RewardSystem.applyReward(reward, stats);
                Assert.Equal(5, stats.FindChild("Owned").FindChild("Item").Get<IStat>().Value);
                reward.RewardType = RewardType.CHANCE;
                reward.Chance = 0f;
                // A CHANCE reward with chance 0 is not applied and raises no event, so the count
                // ends at 2, one event from the unlock and one from the FIXED reward.
                RewardSystem.applyReward(reward, stats);
                Assert.Equal(5, stats.FindChild("Owned").FindChild("Item").Get<IStat>().Value);
                Assert.Equal(2, rewarded.Count);
            }
            finally
            {
                // OnReward is static, so the listener is removed here to keep it from collecting
                // rewards in other tests.
                RewardSystem.OnReward -= listener;
            }
        }
    }
}
