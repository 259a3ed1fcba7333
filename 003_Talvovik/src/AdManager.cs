/*
 * Starts the Chartboost Android plugin, shows its interstitials by location name, and shows a
 * Flurry bottom banner when the "MainScreen" interstitial fails to load.
 */
using UnityEngine;

public class AdManager {

	public AdManager() {
	}
	
	public static void Init() {
		ChartBoostAndroid.init("YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE");
		ChartBoostAndroid.didFailToLoadInterstitialEvent += didFailToLoadInterstitialEvent;
	}
	
	public static void ShowAd(string location) {
		ChartBoostAndroid.showInterstitial(location);
	}
	
	public static void didFailToLoadInterstitialEvent(string location) {
		if(location == "MainScreen") {
			FlurryAndroid.displayAd(location, FlurryAdSize.BANNER_BOTTOM, 1000L);
		}
	}
}
