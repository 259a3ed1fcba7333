/*
 * Reports how many coins a stage spent. Each continue and fast reload the stage manager counted
 * produces one Flurry event and one Analytics view.
 */
using UnityEngine;
using BrareRix.Systems;

public class GalviLiaAnalytics {
	
	public GalviLiaAnalytics() {}
	
	public static void RegisterCoinsUsed(StageManager sm) {
		int continueBought = sm.continueTimesUsed;
		int fastReloadBought = sm.fastReloadTimesUsed;
		
		for (int i=0;i<continueBought;i++) {
			// Passing false skips the automatic view, so the view is logged on the next line under
			// the name without the F. For example, 2 continues give 2 "EContinueF" events and 2
			// "EContinue" views.
			AnalyticsManager.RegisterEvent("EContinueF", false);
			GameObject.Find("PersistentObject").GetComponent<Analytics>().RegisterView("EContinue");
		}
		for (int i=0;i<fastReloadBought;i++) {
			AnalyticsManager.RegisterEvent("EFastReloadF", false);
			GameObject.Find("PersistentObject").GetComponent<Analytics>().RegisterView("EFastReload");
		}
	}
}
