/*
 * Checks the power-up selection screen: which entries are owned, buyable or locked by level, how
 * taps on entries fill the stored selection, and how power-ups and slots are bought with coins.
 * OpenSelectionScreen sets up game data, with an optional change made before the scene starts, and
 * builds the screen objects the scripts look up by name. It switches on the list manager last, so
 * the entries are built from the prefab it was given. Tests then tap world positions and read the
 * stored selection and the coin and slot stats.
 */
using BrareRix.Components;
using Talvovik.EntitySystem;
using Talvovik.Mechanics;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Job 4: the power-up selection screen.</summary>
    public class PowerUpSelectionTests
    {
        /// <summary>
        /// The buy button is created at the origin under PowerUpInformation, but taps on it go to
        /// this other fixed position.
        /// </summary>
        private static readonly Vector3 BuyButtonPosition = new Vector3(2.47f, 29.74f, -5.28f);

        /// <summary>A start at stored level 5, then the selection scene and its objects; the list is built when PowerUpWindowManager is switched on.</summary>
        private static void OpenSelectionScreen(System.Action changeData = null)
        {
            Host.StartGame();
            Host.Stat("Level").Value = 5;
            // The callback runs after the start and the stored level are set but before the scene
            // starts, so its data changes are in place when the list is built.
            if (changeData != null) changeData();
            GameObject.Find("PersistentObject").GetComponent<SceneManager>().StartScene("PowerUpSelectionScene");
            Host.TouchCamera(50f);
            foreach (string text in new[] { "Description", "SelectedPowerUpsDescription", "PlayerCoins" }) new GameObject(text).AddComponent<TextMesh>();
            foreach (string counter in new[] { "PowerUpCounter", "PowerUpCounterShadow" })
            {
                GameObject go = new GameObject(counter);
                go.AddComponent<TextMesh>();
                go.AddComponent<PowerUpCounterDisplay>();
            }
            GameObject slots = new GameObject("Slots");
            for (int i = 1; i <= 6; i++)
            {
                // Six slot buttons in a row, 8 units apart from x = -32 to x = 8. Each has its own
                // buy-coins pop-up and header text for a purchase it cannot pay.
                GameObject slot = Host.Button("SelectedPowerUp" + i, new Vector3(-40 + 8 * i, -40, 0), typeof(BuySlotButtonBehaviour));
                slot.transform.parent = slots.transform;
                slot.transform.localScale = new Vector3(5, 5, 1);
                slot.renderer.materials = StageScene.Materials(2);
                slot.GetComponent<BuySlotButtonBehaviour>().coinsMenu = StageScene.BuyCoinsPopUp();
                slot.GetComponent<BuySlotButtonBehaviour>().coinsText = EngineHost.Prefab("BuyCoinsHeaderText");
            }

            GameObject information = new GameObject("PowerUpInformation");
            information.transform.position = new Vector3(0, 30, 0);
            foreach (string text in new[] { "TextLeft", "TextTitle", "TextDown", "TextDownBack", "BuyNowText", "LevelRequirementText" }) StageScene.Child(information, text).AddComponent<TextMesh>();
            StageScene.Child(information, "CurrentPowerUp").AddComponent<MeshRenderer>().materials = StageScene.Materials(2);
            GameObject buy = Host.Button("BuyButton", Vector3.zero, typeof(PowerUpBuyButtonBehaviour));
            buy.transform.parent = information.transform;
            buy.GetComponent<PowerUpBuyButtonBehaviour>().coinsMenu = StageScene.BuyCoinsPopUp();
            buy.GetComponent<PowerUpBuyButtonBehaviour>().coinsText = EngineHost.Prefab("BuyCoinsHeaderText");
            StageScene.Child(buy, "BuyText").AddComponent<TextMesh>();
            StageScene.Child(buy, "BuyTextShadow").AddComponent<TextMesh>();
            information.AddComponent<UIPowerUpInformationDisplay>();

            // In the entry prefab, the icon child carries the collider, input and selection
            // button, so a tap at an entry's position selects it.
            GameObject prefab = EngineHost.Prefab("PowerUp");
            prefab.AddComponent<UIPowerUpSelectionUltraDisplay>();
            GameObject icon = StageScene.Child(prefab, "PowerUpIcon");
            icon.transform.localScale = new Vector3(5, 5, 1);
            icon.AddComponent<BoxCollider>();
            icon.AddComponent<MeshRenderer>().materials = StageScene.Materials(3);
            icon.AddComponent<AudioSource>();
            icon.AddComponent<SoundPlayer>();
            icon.AddComponent<InputBehaviour>();
            icon.AddComponent<PowerUpSelectionButtonBehaviourUltra>();
            GameObject price = EngineHost.Prefab("SlotPrice");
            price.AddComponent<TextMesh>();

            GameObject manager = new GameObject("PowerUpWindowManager");
            // The manager is created inactive and switched on only after both prefabs are
            // assigned, so the list is built with them. One frame then runs the rest of the
            // screen's setup.
            manager.active = false;
            PowerUpsListDisplay list = manager.AddComponent<PowerUpsListDisplay>();
            list.powerUpPrefab = prefab;
            list.textPrefab = price;
            manager.active = true;
            EngineHost.RunFrame(Host.Frame);
        }

        /// <summary>
        /// Entries are found by the power-up's name, which the list gives as the entry's object
        /// name.
        /// </summary>
        private static UIPowerUpSelectionUltraDisplay Entry(string name) { return GameObject.Find(name).GetComponent<UIPowerUpSelectionUltraDisplay>(); }

        /// <summary>
        /// The stored selection is read again on each use, so assertions see the changes made by
        /// taps.
        /// </summary>
        private static string[] Selected { get { return Host.Stats.FindChild("PowerUpsUsed").Get<ISelectedPowerUps>().PowerUps; } }

        [Fact]
        public void OwnedBuyableAndLevelLockedPowerUpsAreListedSelectedAndBought()
        {
            OpenSelectionScreen();

            // At stored level 5, the four owned power-ups are not for sale, WrathOfGod is for sale
            // and open, and DivineRage is locked until level 20.
            foreach (string owned in new[] { "Fireball", "Shield", "Heal", "Slow" }) Assert.False(Entry(owned).isPurchaseable);
            Assert.True(Entry("WrathOfGod").isPurchaseable);
            Assert.False(Entry("WrathOfGod").isBlocked);
            Assert.True(Entry("DivineRage").isBlocked);
            Assert.Equal(20, Entry("DivineRage").requirementLevel);
            Assert.Equal(" LVL 10", PowerUpsListDisplay.FindPowerUpEvolutionLevels(EntitySystem.FindEntity("PowerUps").FindChild("Fireball")));

            Vector3 fireball = GameObject.Find("Fireball").transform.position;
            // Tapping an owned entry fills the first free place and counts 1 of the 4 available
            // slots. Tapping Heal and then Fireball again leaves only Heal, moved to the front, so
            // a second tap removes an entry and the rest close up.
            Host.Tap(fireball);
            Assert.Equal("Fireball", Selected[0]);
            Assert.Equal("1/4", GameObject.Find("PowerUpCounter").GetComponent<TextMesh>().text);
            Assert.Equal("Fireball", GameObject.Find("PowerUpInformation").transform.FindChild("TextTitle").GetComponent<TextMesh>().text);
            Host.Tap(GameObject.Find("Heal").transform.position);
            Host.Tap(fireball);
            Assert.Equal(new[] { "Heal", "", "", "", "", "" }, Selected);

            Host.Tap(GameObject.Find("WrathOfGod").transform.position);
            Assert.True(GameObject.Find("BuyButton").active);
            // With the starting 50 coins the buy opens the pop-up and no achievement stat is made.
            // With 400 coins it succeeds and leaves 100, so WrathOfGod costs 300 here, and the
            // list manager is gone afterwards.
            Host.Tap(BuyButtonPosition);
            Assert.NotNull(GameObject.Find("BuyCoinsPopUp(Clone)"));
            Assert.Null(Host.Stats.FindChild("PowerUpAchievements").FindChild("WrathOfGod").Get<IStat>());

            Host.Stat("Coins").Value = 400;
            Host.Tap(BuyButtonPosition);
            Assert.Equal(100, Host.Stat("Coins").Value);
            Assert.NotNull(Host.Stats.FindChild("PowerUpAchievements").FindChild("WrathOfGod").Get<IStat>());
            Assert.Null(GameObject.Find("PowerUpWindowManager"));
        }

        [Fact]
        public void AnEquippedPowerUpsBuyableEvolutionIsListedUnderItsOwnNameAndLeavesTheSelectionAlone()
        {
            // Before the scene starts, Heal2 is made an in-app item, Heal gets a price of 200
            // coins, Heal2's level requirement is lowered to 5, and Heal is stored as the first
            // selection.
            OpenSelectionScreen(() =>
            {
                EntitySystem.FindEntity("PowerUps").FindChild("Heal2").Get<IPowerUp>().InApp = true;
                IConsumable price;
                ConsumableSystem.Add(EntitySystem.FindEntity("PowerUps").FindChild("Heal"), out price, "Coins", 200);
                EntitySystem.FindEntity("AchievementsHeroStats").FindChild("Heal2").FindChild("LevelStat").Get<IRequirement>().MinValue = 5;
                Host.Stats.FindChild("PowerUpsUsed").Get<ISelectedPowerUps>().PowerUps = new[] { "Heal", "", "", "", "", "" };
            });

            Assert.True(Entry("Heal2").isPurchaseable);
            Assert.False(GameObject.Find("Heal2").transform.FindChild("PowerUpIcon").GetComponent<PowerUpSelectionButtonBehaviourUltra>().powerUpEnabled);
            Assert.Equal("Heal", Selected[0]);
        }

        [Fact]
        public void ASlotIsBoughtForCoinsAndAShortPurchaseOpensTheBuyCoinsPopUp()
        {
            OpenSelectionScreen();
            // The next slot costs 100. With 50 coins a tap on the fifth slot opens the pop-up and
            // keeps 4 slots; with 150 coins it buys the fifth slot and leaves 50.
            Assert.Equal("100", GameObject.Find("SlotPrice(Clone)").GetComponent<TextMesh>().text);
            Host.Stat("Coins").Value = 50;

            Host.Tap(GameObject.Find("SelectedPowerUp5").transform.position);
            Assert.NotNull(GameObject.Find("BuyCoinsPopUp(Clone)"));
            Assert.Equal(4, Host.Stat("AvailableSlots").Value);

            Host.Stat("Coins").Value = 150;
            Host.Tap(GameObject.Find("SelectedPowerUp5").transform.position);
            Assert.Equal(5, Host.Stat("AvailableSlots").Value);
            Assert.Equal(50, Host.Stat("Coins").Value);
        }
    }
}
