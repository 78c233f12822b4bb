using System;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// The game's wrapper over Unity Ads' rewarded video: the free-coin button shows one ad while views
/// remain, and every listener hears how it ended; callers pay only for a finished one.
/// </summary>
[Serializable]
public class UnityAdsHandler : MonoBehaviour
{
	public static event Action<ShowResult> onShowResultEvent;

	public int rewardValue = 5;
	public UILabel dialogText;
	public UILabel rewardText;
	private int remainingViews = 0;

	public virtual void init(string appId)
	{
		Advertisement.Initialize(appId);
	}

	/// <summary>Arms the button for the views left; texts (dialog, reward) replace the labels unless null.</summary>
	public virtual void enableAds(int remaining, string[] texts)
	{
		remainingViews = remaining;
		if (texts != null)
		{
			if (dialogText) dialogText.text = texts[0];
			if (rewardText) rewardText.text = texts[1];
		}
	}

	public virtual int getRewardValue()
	{
		return rewardValue;
	}

	public virtual void OnClickFreeCoin(GameObject button)
	{
		if (remainingViews <= 0 || !Advertisement.IsReady()) return;
		Advertisement.Show(null, new ShowOptions { resultCallback = result => { if (onShowResultEvent != null) onShowResultEvent(result); } });
	}
}
