/*
 * Tests that ads are placed only on certain screens and that analytics events go to
 * FlurryAndroid's recorded lists and the view tracker.
 */
using Talvovik.Mechanics;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Job 13: ads where Pro is not bought, analytics events and views.</summary>
    public class AdsAndAnalyticsTests
    {
        [Fact]
        public void TheMainScreenAdFallsBackToABottomBannerWhenTheInterstitialFailsAndOtherPlacesShowNothing()
        {
            Host.StartGame();
            // Clears ads shown while the game started, so only the two calls below are counted.
            FlurryAndroid.displayedAds.Clear();
            AdManager.ShowAd("MainScreen");
            AdManager.ShowAd("LoseScreen");
            // The interstitial fails, so MainScreen falls back to a bottom banner; LoseScreen adds
            // no entry at all.
            Assert.Equal(new[] { "MainScreen BANNER_BOTTOM 1000" }, FlurryAndroid.displayedAds);
        }

        [Fact]
        public void EventsGoToFlurryAndTheViewTrackerAndAQuitEndsTheSession()
        {
            Host.StartGame();
            AnalyticsManager.RegisterEvent("WinLevel3");
            AnalyticsManager.RegisterEventWithParams("Params", new System.Collections.Generic.Dictionary<string, string>());
            // Both events reach Flurry, but only the event without parameters is recorded as a
            // view.
            Assert.Equal(new[] { "WinLevel3", "Params" }, FlurryAndroid.loggedEvents);
            Assert.Equal(new[] { "WinLevel3" }, GameObject.Find("PersistentObject").GetComponent<Analytics>().views);

            // The count is taken before quitting because earlier tests may already have ended
            // sessions; the quit must add exactly one.
            int ended = FlurryAndroid.endedSessions;
            Application.Quit();
            Assert.Equal(ended + 1, FlurryAndroid.endedSessions);
        }
    }
}
