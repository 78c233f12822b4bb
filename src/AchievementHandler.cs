/*
 * Runs the achievements screen. On Start it shows the cash and coin balances from ConstInstance
 * and builds one AchievementItem row for each entry of LevelData.achievementString[0] under a
 * UITable. showPage shows or hides the panel, the table and the ad banner together, and both the
 * back button and Update's back check return to the main menu through OnButtonBack2. Claiming an
 * award adds the row's award value to the player's coins, marks the achievement received, redraws
 * that row and writes the save. The leaderboard and achievement buttons sign in to Play Games
 * Services before opening its views.
 */
using UnityEngine;
using Prime31;

[System.Serializable]
public class AchievementHandler : MonoBehaviour {

	public UIPanel achievementPanel;
	public MainMenuHandler mainMenuHandler;

	public GameObject achievementItemPrefab;
	public UIButton achievement;

	public UITable uiTable;
	public UILabel cashText;
	public UILabel coinText;

	private int currentCash;
	private int currentCoin;

	private GameObject[] achievementList;
	private AchievementItem achievementItem;

	private bool isShowAd = false;
	private object adViewer;

	public virtual void Awake() {
		isShowAd = false;
	}

	public virtual void Start () {
		if(achievement != null)
			NGUITools.SetActive(achievement.gameObject, ConstInstance.useGPGS);
		updateCash ();
		updateCoin ();
		createAchievementItem ();
	}

	public virtual void createAchievementItem () {
		// Each index i becomes a row's item ID, and AchievementItem uses it to index its 16-row
		// icon table, so count must not exceed 16.
		int count = LevelData.achievementString[0].Length;
		achievementList = new GameObject[count];
		GameObject itemObject = null;
		for(var i=0; i<count; i++) {
			itemObject = Instantiate (achievementItemPrefab) as GameObject;
			// The row is parented first so that the following local position and scale are
			// relative to the table; Reposition then lays the rows out.
			itemObject.transform.parent = uiTable.transform;
			itemObject.transform.localPosition = Vector3.zero;
			itemObject.transform.localScale = Vector3.one;

			achievementItem = itemObject.GetComponent(typeof(AchievementItem)) as AchievementItem;
			// setItemID must come before setProperty, because setProperty reads itemId to find the
			// achievement ID and the icons.
			achievementItem.setItemID (i);
			achievementItem.setProperty();

			itemObject.SetActive (true);
			achievementList[i] = itemObject;
		}
		uiTable.Reposition ();
	}

	public virtual void showPage (bool isShow) {
		NGUITools.SetActive(achievementPanel.gameObject, isShow);
		uiTable.gameObject.SetActive(isShow);
		showAD (isShow);
	}
	/// <summary>
	/// isShow is unboxed with (bool) before it reaches setupAds, so the argument must be a boxed
	/// bool.
	/// </summary>
	public virtual void showAD (object  isShow) {
		if(!isShowAd)
			return;

		// The viewer is created only once. The first enabled flag, checked in the order AdMob,
		// Adwo, Umeng, FenriRel, picks its type.
		if(adViewer == null)
			if(ConstInstance.useAdMob)
				adViewer = new AdMobViewer((int)ConstInstance.operatorChannel, (int)ConstInstance.buildLocal, false);
			else if(ConstInstance.useAdwo)
				adViewer = new AdwoViewer((int)ConstInstance.operatorChannel, (int)ConstInstance.buildLocal, false);
			else if(ConstInstance.useUmeng)
				adViewer = new UmengViewer((int)ConstInstance.operatorChannel, (int)ConstInstance.buildLocal, false);
			else if(ConstInstance.useFenriRelOfferBanner)
				adViewer = new FenriRelViewer();

		// These checks repeat the creation order, so each as-cast finds the type that was built,
		// as long as the flags have not changed since.
		if(adViewer != null)
			if(ConstInstance.useAdMob)
				(adViewer as AdMobViewer).setupAds((bool)isShow, 49, ConstInstance.showAdMobDebug);
			else if(ConstInstance.useAdwo)
				(adViewer as AdwoViewer).setupAds((bool)isShow, 49, ConstInstance.showAdMobDebug);
			else if(ConstInstance.useUmeng)
				(adViewer as UmengViewer).setupAds((bool)isShow, 49, ConstInstance.showAdMobDebug);
			else if(ConstInstance.useFenriRelOfferBanner)
				(adViewer as FenriRelViewer).setupAds((bool)isShow, 49, ConstInstance.showAdMobDebug);
	}

	public virtual void Update () {
		// The back check is polled every frame and goes straight to OnButtonBack2, so it skips the
		// sound that OnButtonBack plays.
		if(Paladin.Util.Utility.onBack_check()) OnButtonBack2();
	}

	public virtual void OnButtonBack (GameObject gameObject) {
		ConstInstance.PlaySound ((int)SoundIdx.Back);
		if(Debug.isDebugBuild) Debug.Log ("AchievementHandler OnButtonBack()");

		OnButtonBack2();
	}

	public virtual void OnButtonBack2 () {
		showPage (false);
		mainMenuHandler.showPage (true);
	}

	public virtual void OnButtonAwardReceived (GameObject gameObject) {
		ConstInstance.PlaySound ((int)SoundIdx.Button2);
		if(Debug.isDebugBuild) Debug.Log ("AchievementHandler OnButtonAwardReceived()");

		// The clicked button is a child of the row, so the row's AchievementItem is read from its
		// parent, and it replaces whatever the achievementItem field held before.
		achievementItem = (gameObject.transform.parent.GetComponent(typeof(AchievementItem)) as AchievementItem);
		ConstInstance.updatePlayerCoin (achievementItem.getAwardValue());
		updateCoin();
		// The achievement is marked received before setProperty redraws the row, so the redraw
		// sees the received state; the save is written last.
		ConstInstance.setAchieveimentReceived (achievementItem.getAchievementID());
		achievementItem.setProperty ();

		ConstInstance.writeFile(true);
	}

	public virtual void OnButtonLeaderboards (GameObject gameObject) {
		ConstInstance.PlaySound ((int)SoundIdx.Button);
		if(Debug.isDebugBuild) Debug.Log ("AchievementHandler OnButtonLeaderboards()");

		ShowGameCenterLeaderboards ();
	}
	public virtual void OnButtonAchievements (GameObject gameObject) {
		ConstInstance.PlaySound ((int)SoundIdx.Button);
		if(Debug.isDebugBuild) Debug.Log ("AchievementHandler OnButtonAchievements()");

		ShowGameCenterAchievements ();
	}

	public virtual void updateCash () {
		currentCash = ConstInstance.getPlayerCash ();
		cashText.text = "" + currentCash;
		// Only a zero balance turns red; any other value, including a negative one, is white.
		cashText.color = (currentCash != 0) ? Color.white : Color.red;
	}
	public virtual void updateCoin () {
		currentCoin = ConstInstance.getPlayerCoin ();
		coinText.text = "" + currentCoin;
		coinText.color = (currentCoin != 0) ? Color.white : Color.red;
	}

	public virtual void AuthenticateGameCenter() {
		// authenticate is tried only when GPGS is on and no one is signed in; Flurry gets the
		// player name only if the sign-in check right after it already succeeds.
		if(ConstInstance.useGPGS && !PlayGameServices.isSignedIn ()) {
			PlayGameServices.authenticate ();
			if(PlayGameServices.isSignedIn ()) {
				GPGPlayerInfo playerInfo = PlayGameServices.getLocalPlayerInfo ();
				if(ConstInstance.useFlurry)
					FlurryAnalytics.setUserID(playerInfo.name);
				if(Debug.isDebugBuild) Debug.Log ("GameCenterInit() playerInfo : " + playerInfo.name);
			}
		}
	}


	public virtual void ShowGameCenterLeaderboards () {
		AuthenticateGameCenter();
		if(ConstInstance.useGPGS)
			PlayGameServices.showLeaderboards ();
	}


	public virtual void ShowGameCenterAchievements () {
		AuthenticateGameCenter();
		if(ConstInstance.useGPGS) {
			// The shared ConstInstance flag makes checkAllArchievements run once until something
			// clears the flag.
			if(!ConstInstance.hasCheckArchievements) {
				ConstInstance.checkAllArchievements();
				ConstInstance.hasCheckArchievements = true;
			}
			PlayGameServices.showAchievements ();
		}
	}
}
