/*
 * Runs the main menu page: Start fills the exit dialog's labels, hides the dialog and shows ads.
 * Play, gun shop and store turn ads off and hand a scene name to the shared LevelLoadFade with the
 * quicker menu fade. Options, achievements, help and rating hide this panel and ads through
 * showPage(false), then open their own page. Update handles the back key only while the main panel
 * is active, switching the exit dialog on or off, and only its OK button quits.
 */
using UnityEngine;
using Paladin.Util;

/// <summary>
/// The main menu: play, the gun shop, the store, and the options, achievements, help and rating
/// pages, which hide this page while they show and bring it back through showPage(true). Back asks
/// to quit.
/// </summary>
[System.Serializable]
public class MainMenuHandler : MonoBehaviour {

	public GameObject mainPanel;
	public OptionHandler optionHandler;
	public AchievementHandler achievementHandler;
	public HelpHandler helpHandler;
	public GameRatingHandler gameRatingHandler;

	public GameObject exitPage;
	public UILabel exitInfo;
	public UILabel exitOK;
	public UILabel exitCancel;

	private object adViewer; // AdMobViewer, AdwoViewer or UmengViewer
	// The frame the page was shown: a sub-page closed by the back key shows it in the same frame,
	// and that press must not also ask to quit.
	private int showKeyFrame = -1;

	public virtual void Start() {
		// The labels are set once here, so a language change while this page is open does not
		// reach them.
		exitInfo.text = LevelData.getString((int)CommonStringID.ConfirmExit);
		exitOK.text = LevelData.getString((int)CommonStringID.OK);
		exitCancel.text = LevelData.getString((int)CommonStringID.Cancel);
		NGUITools.SetActive(exitPage, false);
		showAD(true);
	}

	/// <summary>
	/// Ads follow the panel: hiding the page for a sub-page also hides the banner.
	/// </summary>
	public virtual void showPage(bool isShow) {
		NGUITools.SetActive(mainPanel, isShow);
		showAD(isShow);
		if(isShow)
			showKeyFrame = Time.frameCount;
	}

	/// <summary>
	/// The viewer is made on the first call only, from the first of the AdMob, Adwo and Umeng flags
	/// that is set. With no flag set it stays null and both calls do nothing.
	/// </summary>
	public virtual void showAD(bool isShow) {
		if(adViewer == null)
			if(ConstInstance.useAdMob)
				adViewer = new AdMobViewer((int)ConstInstance.operatorChannel, (int)ConstInstance.buildLocal, false);
			else if(ConstInstance.useAdwo)
				adViewer = new AdwoViewer((int)ConstInstance.operatorChannel, (int)ConstInstance.buildLocal, false);
			else if(ConstInstance.useUmeng)
				adViewer = new UmengViewer((int)ConstInstance.operatorChannel, (int)ConstInstance.buildLocal, false);
		if(adViewer != null)
			if(ConstInstance.useAdMob)
				(adViewer as AdMobViewer).setupAds(isShow, 81, ConstInstance.showAdMobDebug);
			else if(ConstInstance.useAdwo)
				(adViewer as AdwoViewer).setupAds(isShow, 81, ConstInstance.showAdMobDebug);
			else if(ConstInstance.useUmeng)
				(adViewer as UmengViewer).setupAds(isShow, 81, ConstInstance.showAdMobDebug);
	}

	public virtual void Update() {
		// While a sub-page is open this panel is inactive, so this handler ignores the back key.
		if(!mainPanel.activeInHierarchy || Time.frameCount == showKeyFrame) return;
		if(Utility.onBack_check()) {
			// Back toggles the dialog: a first press opens it, a second closes it, so back alone
			// never quits.
			if(exitPage.activeInHierarchy)
				OnButtonExitCancel(null);
			else
				OnButtonExit(null);
		}
	}

	public virtual void OnButtonPlay(GameObject gameObject) {
		ConstInstance.PlaySound((int)SoundIdx.Button);
		if(Debug.isDebugBuild) Debug.Log("MainMenuHandler OnButtonPlay()");

		// Ads go off before the fade, because the viewer is not part of the scene being left.
		showAD(false);
		// While a load is already running, LevelLoadFade drops this call, so a second tap during
		// the fade starts nothing.
		ConstInstance.instance.levelLoadFade.FadeAndLoadLevel("GameLevelSelect", true);
	}

	public virtual void OnButtonGunShop(GameObject gameObject) {
		ConstInstance.PlaySound((int)SoundIdx.Button);
		if(Debug.isDebugBuild) Debug.Log("MainMenuHandler OnButtonGunShop()");

		showAD(false);
		ConstInstance.openStorefromGame = false;
		ConstInstance.instance.levelLoadFade.FadeAndLoadLevel("GunShop", true);
	}

	public virtual void OnButtonStore(GameObject gameObject) {
		ConstInstance.PlaySound((int)SoundIdx.Button);
		if(Debug.isDebugBuild) Debug.Log("MainMenuHandler OnButtonStore()");

		showAD(false);
		// The store opens on a coin pack; its Back returns to the scene it came from.
		ConstInstance.iapDefaultIdx = !ConstInstance.useVELNENO_IAP ? (int)IAPStoreItemIndex.COIN_PACK3 : (int)IAPStoreItemIndex_VELNENO.COIN_PACK4;
		ConstInstance.beforeSceneName = Application.loadedLevelName;
		ConstInstance.instance.levelLoadFade.FadeAndLoadLevel("IAPStore", true);
	}

	public virtual void OnButtonOption(GameObject gameObject) {
		ConstInstance.PlaySound((int)SoundIdx.Button);
		if(Debug.isDebugBuild) Debug.Log("MainMenuHandler OnButtonOption()");

		showPage(false);
		// The option page is put in main-page mode before it shows, so it opens as reached from
		// the main menu.
		optionHandler.setDisplayMode(OptionMode.MainPage);
		optionHandler.showPage(true);
	}

	public virtual void OnButtonAchievement(GameObject gameObject) {
		ConstInstance.PlaySound((int)SoundIdx.Button);
		if(Debug.isDebugBuild) Debug.Log("MainMenuHandler OnButtonAchievement()");

		showPage(false);
		achievementHandler.showPage(true);
	}

	public virtual void OnButtonHelp(GameObject gameObject) {
		ConstInstance.PlaySound((int)SoundIdx.Button);
		if(Debug.isDebugBuild) Debug.Log("MainMenuHandler OnButtonHelp()");

		showPage(false);
		helpHandler.showPage(true);
	}

	public virtual void OnButtonRating(GameObject gameObject) {
		ConstInstance.PlaySound((int)SoundIdx.Button);
		if(Debug.isDebugBuild) Debug.Log("MainMenuHandler OnButtonRating()");

		showPage(false);
		gameRatingHandler.setDisplayData(this.gameObject, OptionMode.MainPage);
		gameRatingHandler.showPage(true);
	}

	public virtual void OnButtonExit(GameObject gameObject) {
		ConstInstance.PlaySound((int)SoundIdx.Button);
		// This only shows the dialog; the application quits through OnButtonExitOK.
		NGUITools.SetActive(exitPage, true);
	}

	public virtual void OnButtonExitOK(GameObject gameObject) {
		ConstInstance.PlaySound((int)SoundIdx.Button);
		if(Debug.isDebugBuild) Debug.Log("MainMenuHandler OnButtonExitOK()");

		Application.Quit();
	}

	public virtual void OnButtonExitCancel(GameObject gameObject) {
		// Cancel plays the back sound, unlike the other buttons, whether it comes from the button
		// or the back key.
		ConstInstance.PlaySound((int)SoundIdx.Back);
		NGUITools.SetActive(exitPage, false);
	}
}
