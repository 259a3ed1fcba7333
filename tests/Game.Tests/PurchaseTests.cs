/*
 * Checks coin packs and the Pro pack through the store calls. Until
 * IABAndroid.AnswerPaidForTest(true) is called, the store's answer is unpaid, so the start of a
 * purchase is logged but nothing is credited. After a paid answer, coins or the Pro flag are
 * credited, kept after a reload from storage, and given straight to the hero during a stage.
 * TapBuyCoins builds a buy button carrying the SKU at the origin and taps it.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Job 12: coin packs and the Pro pack through the store.</summary>
    public class PurchaseTests
    {
        private static void TapBuyCoins(string sku)
        {
            Host.TouchCamera();
            Host.Button("BuyCoins", Vector3.zero, typeof(BuyCoinsButtonBehaviour)).GetComponent<BuyCoinsButtonBehaviour>().sku = sku;
            Host.Tap(Vector3.zero);
        }

        [Fact]
        public void TheStoreAnswersUnpaidAndNothingIsCredited()
        {
            Host.StartGame();
            GameObject.Find("PersistentObject").GetComponent<SceneManager>().StartScene("MainScreenGameScene");
            TapBuyCoins("com.bravano.galvilia.product.200coins");
            // Coins stay at the starting 50, and the purchase is logged as started but never as
            // purchased.
            Assert.Equal(50, Host.Stat("Coins").Value);
            Assert.Contains("StartPurchase:com.bravano.galvilia.product.200coins", FlurryAndroid.loggedEvents);
            Assert.DoesNotContain("Purchased:com.bravano.galvilia.product.200coins", FlurryAndroid.loggedEvents);
            GameObject.Find("PersistentObject").GetComponent<GalviliaPurchase>().BuyGalviliaPro();
            Assert.Equal(0, Host.Stat("Purchased").Value);
        }

        [Fact]
        public void APaidAnswerCreditsTheCoinsOrProAndSaves()
        {
            Host.StartGame();
            GameObject.Find("PersistentObject").GetComponent<SceneManager>().StartScene("MainScreenGameScene");
            IABAndroid.AnswerPaidForTest(true);
            TapBuyCoins("com.bravano.galvilia.product.1000coins");
            // From the starting 50, the paid pack brings the total to 1550, and the buy button is
            // removed afterwards.
            Assert.Equal(1550, Host.Stat("Coins").Value);
            Assert.Null(GameObject.Find("BuyCoins"));
            GameObject.Find("PersistentObject").GetComponent<GalviliaPurchase>().BuyGalviliaPro();
            Assert.Equal(1, Host.Stat("Purchased").Value);

            // Reloading from storage keeps both credited values, so the purchase saved them.
            LoadManager.LoadGameEntities();
            Assert.Equal(1550, Host.Stat("Coins").Value);
            Assert.Equal(1, Host.Stat("Purchased").Value);
        }

        [Fact]
        public void ACoinPackBoughtDuringAStageReachesTheHero()
        {
            Host.StartGame();
            InitBrareRixScript init = StageScene.Play();
            // The hero's coins drop from 50 to 24 first, so the 624 afterwards shows 600 added
            // straight to the hero while the stage scene stays loaded.
            init.manager.GetHero().ChangeCoins(-26);
            IABAndroid.AnswerPaidForTest(true);
            PurchaseManager.Purchase("com.bravano.galvilia.product.450coins");
            Assert.Equal(624, init.manager.GetHero().GetCoins());
            Assert.Equal("GameSceneWithBrareRix", Application.loadedLevelName);
        }
    }
}
