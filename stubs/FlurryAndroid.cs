// Stand-in for the analytics plugin (FlurryAndroid and FlurryAdSize). Nothing is sent: the
// sessions, the events logged and the ads asked for are kept here.
using System.Collections.Generic;

public enum FlurryAdSize { BANNER_TOP, BANNER_BOTTOM, FULLSCREEN }

public class FlurryAndroid
{
    public static int startedSessions;
    public static int endedSessions;
    public static readonly List<string> loggedEvents = new List<string>();
    /// <summary>Each ad as "adSpace size timeout".</summary>
    public static readonly List<string> displayedAds = new List<string>();

    public static void onStartSession(string apiKey, bool useHttps, bool enableTestAds) { startedSessions++; }

    public static void onEndSession() { endedSessions++; }

    public static void logEvent(string eventName) { loggedEvents.Add(eventName); }

    public static void logEvent(string eventName, Dictionary<string, string> parameters) { loggedEvents.Add(eventName); }

    public static void displayAd(string adSpace, FlurryAdSize adSize, long timeout)
    {
        displayedAds.Add(adSpace + " " + adSize + " " + timeout);
    }
}
