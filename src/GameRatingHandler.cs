using UnityEngine;
using Paladin.Util;

/// <summary>
/// The popup asking the player to rate the game, from the result screen (OptionMode.GamePage,
/// after enough levels passed) or the main menu (OptionMode.MainPage). Rate opens the store page,
/// Later asks again after askAfterPassing more levels, Never stops asking; each is saved.
/// </summary>
[System.Serializable]
public class GameRatingHandler : MonoBehaviour {

	public GameObject ratingPanel;
	public UICamera resultCamera;
	public MainMenuHandler mainMenuHandler;
	public string ratingURL = "https://example.com/rate";
	public int askAfterPassing = 5;

	private OptionMode prePageOption;
	private GameObject prePageHandler;

	/// <summary>For GamePage, gameObject is the result screen's object (GameResultHandler), resumed on closing.</summary>
	public virtual void setDisplayData(GameObject gameObject, OptionMode mode) {
		prePageOption = mode;
		switch(prePageOption) {
			case OptionMode.GamePage:
				prePageHandler = gameObject;
				break;
		}
	}

	public virtual void showPage(bool isShow) {
		NGUITools.SetActive(ratingPanel, isShow);
		// Touches reach only the popup while it shows.
		if(resultCamera)
			resultCamera.enabled = !isShow;
	}

	public virtual void Update() {
		if(!ratingPanel.activeInHierarchy) return;
		if(Utility.onBack_check()) OnButtonLater2();
	}

	public virtual void OnButtonRate(GameObject gameObject) {
		ConstInstance.PlaySound((int)SoundIdx.Button);
		if(Debug.isDebugBuild) Debug.Log("GameRatingHandler OnButtonRate()");

		ConstInstance.hasRatingBonus = 1;
		Application.OpenURL(ratingURL);
		FlurryUtil.FlurryWebLink(ratingURL);
		closePage();
	}

	public virtual void OnButtonLater(GameObject gameObject) {
		ConstInstance.PlaySound((int)SoundIdx.Button);
		if(Debug.isDebugBuild) Debug.Log("GameRatingHandler OnButtonLater()");

		OnButtonLater2();
	}

	public virtual void OnButtonLater2() {
		ConstInstance.currentPassingCount = askAfterPassing;
		closePage();
	}

	public virtual void OnButtonNever(GameObject gameObject) {
		ConstInstance.PlaySound((int)SoundIdx.Button);
		if(Debug.isDebugBuild) Debug.Log("GameRatingHandler OnButtonNever()");

		ConstInstance.isNoRating = true;
		closePage();
	}

	public virtual void closePage() {
		ConstInstance.storeData(StoreDataType.Rating, true);
		ConstInstance.writeFile();
		showPage(false);
		switch(prePageOption) {
			case OptionMode.GamePage:
				prePageHandler.SendMessage("setPopPause", false);
				break;
			default:
				mainMenuHandler.showPage(true);
				break;
		}
	}
}
