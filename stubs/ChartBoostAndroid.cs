// Stand-in for the ad plugin (ChartBoostAndroid). There is no ad network here: every interstitial
// fails to load, and the failure is raised for a handler to hear, as the plugin raises it.
using System;

public class ChartBoostAndroid
{
    public static event Action<string> didFailToLoadInterstitialEvent;

    public static void init(string appId, string appSignature) { }

    public static void showInterstitial(string location)
    {
        if (didFailToLoadInterstitialEvent != null) didFailToLoadInterstitialEvent(location);
    }
}
