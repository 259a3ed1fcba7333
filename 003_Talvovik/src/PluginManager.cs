/*
 * Starts the ad and analytics plugins once; after that, isInit makes later calls return at once.
 */
using UnityEngine;

public class PluginManager{

	public PluginManager() {
	}
	
	public static bool isInit = false;
	
	public static void Init() {
		
		if (isInit)
			return;
		
		AdManager.Init();
		AnalyticsManager.Init();
		isInit = true;
	}
}
