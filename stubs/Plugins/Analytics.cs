// Stand-in for the Flurry analytics SDK: events are printed, nothing is sent.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class FlurryAnalytics
{
    public static void setUserID(string userId) => Debug.Log("Flurry user: " + userId);
    public static void logEvent(string eventName) => Debug.Log("Flurry event: " + eventName);
    public static void logEvent(string eventName, Dictionary<string, string> parameters) =>
        Debug.Log("Flurry event: " + eventName + " " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)));
}
