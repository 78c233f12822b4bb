using UnityEngine;

/// <summary>The game's wrapper over the Flurry analytics plug-in.</summary>
public static class FlurryUtil
{
	/// <summary>The carrier-billing builds' events: a category, an event name and its value.</summary>
	public static void VELNENOEventLog(string category, string eventName, string value)
	{
		if (!ConstInstance.useFlurry) return;
		FlurryAnalytics.logEvent(category + "_" + eventName + "_" + value);
	}
}
