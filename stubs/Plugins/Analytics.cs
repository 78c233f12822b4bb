// Stand-in for the Flurry analytics SDK: events are printed, nothing is sent.
using UnityEngine;

public static class FlurryAnalytics
{
    public static void setUserID(string userId) => Debug.Log("Flurry user: " + userId);
    public static void logEvent(string eventName) => Debug.Log("Flurry event: " + eventName);
}
