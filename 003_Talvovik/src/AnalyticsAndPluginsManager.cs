/*
 * Starts the plugins once and shows the "MainScreen" ad while the "Purchased" stat is 0. As a
 * Unity component, it ends the Flurry session on pause or quit and starts it again on resume.
 */
using UnityEngine;
using Talvovik.EntitySystem;
using Talvovik.Mechanics;

public class AnalyticsAndPluginsManager : MonoBehaviour {
	private static string flurryAppID;
	public AnalyticsAndPluginsManager() {
		
	}
	
	
    void OnEnable () {
	}
	
	public static void InitPlugins() {
		// PluginManager.Init sets isInit, so only the first call gets past here and shows the ad.
		if (PluginManager.isInit)
			return;
		PluginManager.Init();
		if (EntitySystem.FindEntity("Stats").FindChild("Purchased").Get<IStat>().Value == 0) {
			AdManager.ShowAd("MainScreen");
		}
		
	}
	private void OnApplicationPause(bool pause) {
		if (pause) {
			AnalyticsManager.OnEndSession();
		}
		else {
			AnalyticsManager.OnStartSession();
		}
	}
	private void OnApplicationQuit() {
		AnalyticsManager.OnEndSession();
	}
	
    void Update () {
	}
}
