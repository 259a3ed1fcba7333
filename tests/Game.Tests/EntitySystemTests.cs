/*
 * Checks that a JSON tree of entities loads into the shared entity registry, that children and
 * their components can be found by name and by component type, and that GetJson output loads again
 * with edited values intact. Each loader comes from NewLoader, which clears the registry first, so
 * every load starts from only the entities it brings.
 */
using System.Collections.Generic;
using BrareRix.Components;
using Talvovik.EntitySystem;
using Talvovik.IO;
using Talvovik.Mechanics;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Job 18: the entity system and the JSON loader.</summary>
    public class EntitySystemTests
    {
        private static LoaderSystem NewLoader()
        {
            EntitySystem.Clear();
            LoaderSystem loader = new LoaderSystem();
            // Every component key in the JSON has to be mapped from its interface to a concrete
            // class before Load; MechanicsTests shows that an unmapped key throws
            // KeyNotFoundException.
            loader.AddType(typeof(IStat), typeof(BaseStat));
            loader.AddType(typeof(ISelectedPowerUps), typeof(SelectedPowerUps));
            return loader;
        }

        [Fact]
        public void EntitiesLoadFromJsonAreFoundAndWriteBackToJsonThatLoadsAgain()
        {
            LoaderSystem loader = NewLoader();
            loader.Load("{\"id\":\"Hero\",\"childs\":[{\"id\":\"Gold\",\"components\":{\"IStat\":{\"Value\":7}}},"
                + "{\"id\":\"Slots\",\"components\":{\"ISelectedPowerUps\":{\"PowerUps\":[\"Heal\",\"\"]}}}]}");

            IEntity hero = EntitySystem.FindEntity("Hero");
            Assert.Equal(7, hero.FindChild("Gold").Get<IStat>().Value);
            Assert.Equal(new[] { "Heal", "" }, hero.FindChild("Slots").Get<ISelectedPowerUps>().PowerUps);
            // FindChild with a component type returns the matching children as a collection, here
            // only Gold, because Slots holds no IStat.
            Assert.Equal("Gold", Assert.Single(hero.FindChild<IStat>()).Name);

            hero.FindChild("Gold").Get<IStat>().Value = 9;
            string json = loader.GetJson(hero);

            LoaderSystem again = NewLoader();
            again.Load(json);
            Assert.Equal(9, EntitySystem.FindEntity("Hero").FindChild("Gold").Get<IStat>().Value);
            Assert.Equal("Heal", EntitySystem.FindEntity("Hero").FindChild("Slots").Get<ISelectedPowerUps>().PowerUps[0]);

            // A top-level array loads several roots. Two entities named Gold now exist, and
            // FindEntity is expected to return the Chest's Gold with 3, not the Hero's Gold with
            // 9.
            again.Load("[{\"id\":\"Chest\",\"childs\":[{\"id\":\"Gold\",\"components\":{\"IStat\":{\"Value\":3}}}]}]");
            Assert.Equal(3, EntitySystem.FindEntity("Gold").Get<IStat>().Value);
        }
    }
}
