/*
 * Runs the level select screen. Awake shows either the normal or the VELNENO version of the
 * mission and shop buttons, OnEnable refreshes mission progress and its alert badge, and Start
 * shows the star total, the banner ad and, when due, the daily gift pop-up. Update sends the back
 * check to the main menu only while nothing is paused or open, and each scene change hides the
 * banner first.
 */
using UnityEngine;
using Paladin;
using Paladin.Util;

public class GameLevelSelectMain : MonoBehaviour {
  public UILabel totalStar;
  public DailyGiftHandler dailyGiftHandler;
  public MissionEventHandler missionEventHandler;

  public GameObject missionEventAlert;
  public UnityEngine.GameObject missionEventAlertVELNENO;
  public GameObject missionButton;
  public UnityEngine.GameObject missionButtonVELNENO;
  public GameObject shopButton;
  public UnityEngine.GameObject shopButtonVELNENO;

  /// <summary>
  /// Created lazily by showAD and kept afterwards; its runtime type is set by the first true flag
  /// among useAdMob, useAdwo, useUmeng and usePaladinJinOfferBanner.
  /// </summary>
  private object adViewer; // AdMobViewer, AdwoViewer, UmengViewer or PaladinJinViewer
  private bool isPause = false;

  public void Awake() {
    // Each button has a VELNENO variant; only one of a pair is active. VELNENO objects are optional,
    // hence the null checks.
    missionButton.SetActive(!ConstInstance.useVELNENO_IAP);
    if (missionButtonVELNENO != null) missionButtonVELNENO.SetActive(ConstInstance.useVELNENO_IAP);
    shopButton.SetActive(!ConstInstance.useVELNENO_IAP);
    if (shopButtonVELNENO != null) shopButtonVELNENO.SetActive(ConstInstance.useVELNENO_IAP);
  }
  
  public void OnEnable() {
    // Mission completion is re-evaluated each time the screen is enabled, before
    // missionEventCheckAward is asked whether to show the badge.
    ConstInstance.missionEventData = MissionData.checkMissionEventCompleted(ConstInstance.missionEventData, ConstInstance.missionEventAct);
    bool status = ConstInstance.missionEventCheckAward();
    missionEventAlert.SetActive((!ConstInstance.useVELNENO_IAP)&&(status));
    if (missionEventAlertVELNENO != null) missionEventAlertVELNENO.SetActive((ConstInstance.useVELNENO_IAP)&&(status));
  }

  void Start() {
    totalStar.text = "" + ConstInstance.getAllStageStar();
    showAD(true);

    // Daily gift only in non-VELNENO builds; dailyGiftCount is passed as the 1-based day. Hiding the
    // popup also re-enables main and tab cameras.
    if (!ConstInstance.useVELNENO_IAP) if (ConstInstance.getDailyGift()) {
      dailyGiftHandler.setDayCount(ConstInstance.dailyGiftCount);
      dailyGiftHandler.showPage(true);
    } else dailyGiftHandler.showPage(false);
    else dailyGiftHandler.showPage(false);

    // The mission panel starts hidden by deactivating its parent; Update checks
    // missionEventHandler.gameObject.activeInHierarchy, which is false while the parent is off.
    missionEventHandler.transform.parent.gameObject.SetActive(false);
    ScreenParameter.updateScale(1);
  }

  public bool getPause() {
    return isPause;
  }

  public void setPause(bool pause) {
    // Ads are shown while unpaused and hidden while paused.
    setPause(pause, !pause);
  }

  public void setPause(bool pause, bool isShowAD) {
    isPause = pause;
    showAD(isShowAD);
  }
  
  public void showAD(bool isShow) {
    if (adViewer == null) if (ConstInstance.useAdMob) adViewer = new AdMobViewer((int)ConstInstance.operatorChannel, (int) ConstInstance.buildLocal, false); else if (ConstInstance.useAdwo) adViewer = new AdwoViewer((int)ConstInstance.operatorChannel, (int) ConstInstance.buildLocal, false); else if (ConstInstance.useUmeng) adViewer = new UmengViewer((int)ConstInstance.operatorChannel, (int) ConstInstance.buildLocal, false); else if (ConstInstance.usePaladinJinOfferBanner) adViewer = new PaladinJinViewer();
    // Checks the flags in the same order as creation, so each cast matches the object built above;
    // with no flag set adViewer stays null and nothing happens.
    if (adViewer != null) if (ConstInstance.useAdMob) (adViewer as AdMobViewer).setupAds(isShow, 81, ConstInstance.showAdMobDebug); else if (ConstInstance.useAdwo) (adViewer as AdwoViewer).setupAds(isShow, 81, ConstInstance.showAdMobDebug); else if (ConstInstance.useUmeng) (adViewer as UmengViewer).setupAds(isShow, 81, ConstInstance.showAdMobDebug); else if (ConstInstance.usePaladinJinOfferBanner) (adViewer as PaladinJinViewer).setupAds(isShow, 81, ConstInstance.showAdMobDebug);
  }

  void Update() {
    if (isPause) return;
    // Back input is ignored while either handler's object is active in the hierarchy.
    if (dailyGiftHandler.gameObject.activeInHierarchy) return;
    if (missionEventHandler.gameObject.activeInHierarchy) return;
    if (Utility.onBack_check()) openMainMenu2();
  }

  public void openStore(GameObject gameObject) {
    // In VELNENO builds shop and missions stay closed until hasTeaching is nonzero.
    if ((ConstInstance.useVELNENO_IAP)&&(ConstInstance.hasTeaching == 0)) return;
    ConstInstance.PlaySound((int)SoundIdx.Button);
    openStore2();
  }

  public void openStore2() {
    showAD(false);
    ConstInstance.openStorefromGame = false;
    ConstInstance.instance.levelLoadFade.FadeAndLoadLevel("GunShop", true);
  }

  public void openMainMenu(GameObject gameObject) {
    ConstInstance.PlaySound((int)SoundIdx.Back);
    openMainMenu2();
  }

  public void openMainMenu2() {
    showAD(false);
    ConstInstance.instance.levelLoadFade.FadeAndLoadLevel("MainMenu", true);
  }
  
  public void openMissionEvent() {
    if ((ConstInstance.useVELNENO_IAP)&&(ConstInstance.hasTeaching == 0)) return;
    ConstInstance.PlaySound((int)SoundIdx.Button);
    // Unity's object test, so a destroyed handler is skipped as well as a null one.
    if (missionEventHandler) {
      ConstInstance.missionEventData = MissionData.checkMissionEventCompleted(ConstInstance.missionEventData, ConstInstance.missionEventAct);
      missionEventHandler.showPage();
    }
  }
}
