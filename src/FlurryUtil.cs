using System.Collections.Generic;

/// <summary>The game's analytics events, sent through Flurry; nothing is logged unless useFlurry.</summary>
public static class FlurryUtil
{
	/// <summary>A level played to its end, with the stars it earned.</summary>
	public static void FlurryPlayGame(int stars)
	{
		if(!ConstInstance.useFlurry) return;
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add("Level", LevelResourceLoader.getLevelName());
		parameters.Add("Stars", "" + stars);
		FlurryAnalytics.logEvent("PlayGame", parameters);
	}

	/// <summary>An outside address the player opened.</summary>
	public static void FlurryWebLink(string url)
	{
		if(!ConstInstance.useFlurry) return;
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add("URL", url);
		FlurryAnalytics.logEvent("WebLink", parameters);
	}

	/// <summary>An event of the carrier-billing builds, with one parameter.</summary>
	public static void VELNENOEventLog(string eventName, string key, string value)
	{
		if(!ConstInstance.useFlurry || !ConstInstance.useVELNENO_IAP) return;
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add(key, value);
		FlurryAnalytics.logEvent(eventName, parameters);
	}
}
