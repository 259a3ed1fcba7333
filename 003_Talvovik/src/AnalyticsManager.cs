/*
 * Wraps the Flurry Android plugin: it starts and ends sessions with one fixed key and logs events.
 * By default it also registers each event as a view through the Analytics component on
 * "PersistentObject".
 */
using UnityEngine;
using System.Collections.Generic;

public class AnalyticsManager {
	
	
	private static string flurryId = "YOUR_FLURRY_API_KEY";
	
	public AnalyticsManager() {
	}
		
	public static void Init() {
		// Init session
		FlurryAndroid.onStartSession(flurryId,false,false);
	}
	
	public static void OnStartSession() {
		FlurryAndroid.onStartSession(flurryId,false,false);
	}
	
	public static void OnEndSession() {
		FlurryAndroid.onEndSession();
	}
	
	public static void RegisterEvent(string logEvent) {
		RegisterEvent(logEvent, true);
		
	}
	
	public static void RegisterEvent(string logEvent, bool registerWithGA) {
		FlurryAndroid.logEvent(logEvent);
		if (registerWithGA) {
			// The object is looked up on every call; GameObject.Find returns null when no such
			// object exists, and then this line throws.
			GameObject.Find("PersistentObject").GetComponent<Analytics>().RegisterView(logEvent);
		}
	}
	
	public static void RegisterEventWithParams(string logEvent, Dictionary<string, string> param) {
		FlurryAndroid.logEvent(logEvent, param);
	}
	
	
	
}
