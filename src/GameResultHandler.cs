/*
 * Drives the end-of-level result screen. updateResults turns the run's statistics array into score
 * rows, a star rating, cash and saved progress, then starts the star animation. Update reveals the
 * stars in real time, one per interval, then waits and stops game time; releasing a touch jumps
 * straight to the final state through skipAnimator. Once the stars finish, pending trial, unlock
 * and rating pop-ups open one at a time after a delay, and each pauses this handler through
 * setPopPause. While any pop-up is pending, the navigation handlers return early, and the ad
 * banner is reconfigured only when its requested state changes.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class GameResultHandler : MonoBehaviour
{	
	
    public UISprite  StageName;
	public UILabel   StageNameText;
	/// <summary>
	/// Row layout used by updateResults: 0 cash, 1 mode objective, 2 accuracy, 3 the args[4] count,
	/// 4 the args[0] count (prey in Hunting), 5 an extra per-mode row, 6 best score and 7 total
	/// score; Value3Text[0] holds the star bonus and Value3Text[2] the accuracy formula.
	/// </summary>
	public UISprite[] ArgText = new UISprite[8];
    public UILabel[] Value1Text = new UILabel[8];
    public UILabel[] Value2Text = new UILabel[6];
    public UILabel[] Value3Text = new UILabel[3];
    public UISprite[] Stars = new UISprite[3];	
    public UIButton BuyAmmoButton;
    public UIButton PlayNextButton;
    public UIButton dailyGiftAlert;
	public UIPanel  resultPanel;

	// for view
	public GameControl gameControl = null;
	public GameStoreHandler gameStoreHandler = null;
	public GameUnlockHandler gameUnlockHandler = null;
	public GameRatingHandler gameRatingHandler = null;
	public MissionEventHandler missionEventHandler = null;
    public GameTrialHandler gameTrialHandler = null;
	/// <summary>
	/// Delay in real seconds between stamping WaitPopUpTime and opening a pop-up; it uses
	/// realtimeSinceStartup, so it keeps counting while Time.timeScale is 0.
	/// </summary>
	float PopUpHandleTime    = 1.0f;
	float WaitPopUpTime      = 0f;
	private Vector2 currentLevel = Vector2.zero;
	
	[HideInInspector]
	public bool isStageChanged = false;
	[HideInInspector]
	public bool isShowNextLevel = false;
	[HideInInspector]
	public bool isShowUnlockPop = false;
	/// <summary>
	/// Set by updateLevelProgress. Entries 0 to 2 hold a stage to announce for each mode, or -1 for
	/// none, and entry 3 equal to 1 marks a stage change.
	/// </summary>
	int[] unlockPop = {-1, -1, -1, -1};
	[HideInInspector]
	public bool isShowRatingPop = false;
    [HideInInspector]
    public bool isShowTrialPop = false;
	/// <summary>
	/// Last state passed to showAD. It starts as null, so the first call applies whether it asks
	/// for true or false.
	/// </summary>
	object isShowAD = null;
	private bool isPause = false;
	
	/// <summary>
	/// Created once, as the viewer for the first ad network whose flag is set, and kept for later
	/// showAD calls.
	/// </summary>
	object adViewer = null;
	
	private int lastFingerId		= -1;
	private int lastFocusId			= -1;
	
	int[] ScoreWeight = new int[] {100,100,50,50};
	int HurtScoreUpBound = 10000;
	
	int starLevel = 0;
	
	// status var
	bool starAnimating		  = false;
	int starAnimatingIndex    = 0;
	/// <summary>
	/// Real-time stamp of the last star step. The final wait before time stops is also measured
	/// from it.
	/// </summary>
	float starAnimatingTimeStart = 3.0f;
	float starAnimatingInterval = 0.55f;
	bool waitStarAnimatingFinish = false;
	/// <summary>
	/// Seconds after the last star step before Time.timeScale is set to 0.
	/// </summary>
	float waitStarAnimatingFinishTime = 3.0f;

    public GameObject[] starParticalObject = new GameObject[3];
	public GameObject starAnimatingObject;
    public GameObject starParticleObject;
	public GameObject cashAnimatingObject;
	public UISprite bootyItem1;
	public UILabel bootyText1;
	public UISprite bootyItem2;
	public UILabel bootyText2;

	// mission
	public GameObject missionButton;
	public GameObject missionButtonVELNENO;
	public GameObject shopButton;
	public GameObject shopButtonVELNENO;
	public GameObject missionEventAlert;
	public GameObject missionEventAlert_VELNENO;
	public GameObject shopAlert;
	public GameObject shopAlertVELNENO;
	public GameObject bulletAlert;

	// tutorial
	public UIButton[] teachLuckButton;

	// VELNENO banner
    public GameObject bannerPanel;
    public UISprite banner;  

	public virtual void Awake()
	{
        if (Debug.isDebugBuild) Debug.Log("Awake GameResultHandler");
	}

	public virtual void OnEnable()
	{
        // 關卡引導的教學關時不更新
        if (!ConstInstance.isTeaching())
        {
		    // Mission completion is refreshed before the alert decision, so a mission finished in
		    // this run lights the alert; at most one of the two alert objects ends up active.
		    ConstInstance.missionEventData = MissionData.checkMissionEventCompleted(ConstInstance.missionEventData, ConstInstance.missionEventAct);
            bool MissionEventCheckAward = ConstInstance.missionEventCheckAward();
            missionEventAlert.SetActive(MissionEventCheckAward && !ConstInstance.useVELNENO_IAP);
            if (missionEventAlert_VELNENO != null) missionEventAlert_VELNENO.SetActive(MissionEventCheckAward && ConstInstance.useVELNENO_IAP);
        }
	}

	public virtual void Start()
	{
        // 關卡引導隱藏off
        if (!ConstInstance.isTeaching())
        {
            // Exactly one of each button pair shows, depending on which store the build uses. The
            // VELNENO variants may be unset.
            missionButton.SetActive(!ConstInstance.useVELNENO_IAP);
            if (missionButtonVELNENO != null) missionButtonVELNENO.SetActive(ConstInstance.useVELNENO_IAP);
            shopButton.SetActive(!ConstInstance.useVELNENO_IAP);
            if (shopButtonVELNENO != null) shopButtonVELNENO.SetActive(ConstInstance.useVELNENO_IAP);
        }
	}
	
	/// <summary>
	/// The panel and the ads follow the same flag. The gun and bullet reminders are refreshed only
	/// when the panel is shown.
	/// </summary>
	public virtual void showGameResult(bool isShow)
	{
        showGameResult(isShow,isShow);

        if (isShow)
            updateNewGUITexture();
	}
	
    /// <summary>
    /// Shows or hides the panel, the star holder and its particles together, and passes the ad
    /// state separately, so callers can hide the results and keep ads on.
    /// </summary>
    public virtual void showGameResult(bool isShowResult,bool isShowAD)
    {
        NGUITools.SetActive(resultPanel.gameObject, isShowResult);
	    NGUITools.SetActive(starAnimatingObject, isShowResult);
        starParticleObject.SetActive(isShowResult);
        showAD(isShowAD);
    }

	public virtual void showAD(object isShow)
	{	
		// object.Equals compares the boxed bools by value, so a repeated request for the same
		// state does nothing.
		if(object.Equals(isShowAD, isShow))
		{
			return;
		}
		
		isShowAD = isShow;

        // If no network flag is set, adViewer stays null and later calls only record the requested
        // state.
        if (adViewer == null)
        {
            if (ConstInstance.useAdMob)
                adViewer = new AdMobViewer((int)ConstInstance.operatorChannel, (int)ConstInstance.buildLocal, false);
            else if (ConstInstance.useAdwo)
                adViewer = new AdwoViewer((int)ConstInstance.operatorChannel, (int)ConstInstance.buildLocal, false);
            else if (ConstInstance.useUmeng)
                adViewer = new UmengViewer((int)ConstInstance.operatorChannel, (int)ConstInstance.buildLocal, false);
            else if (ConstInstance.useFenriRelOfferBanner)
                adViewer = new FenriRelViewer();
        }
                
        // The flags are tested in the same order as at creation, so each cast matches the viewer
        // type built above.
        if (adViewer != null)
        {
            if (ConstInstance.useAdMob)
                ((AdMobViewer)adViewer).setupAds((bool)isShow, 49, ConstInstance.showAdMobDebug);
            else if (ConstInstance.useAdwo)
                ((AdwoViewer)adViewer).setupAds((bool)isShow, 49, ConstInstance.showAdMobDebug);
            else if (ConstInstance.useUmeng)
                ((UmengViewer)adViewer).setupAds((bool)isShow, 49, ConstInstance.showAdMobDebug);
            else if (ConstInstance.useFenriRelOfferBanner)
                ((FenriRelViewer)adViewer).setupAds((bool)isShow, 49, ConstInstance.showAdMobDebug);
        }
        
	}
	
	/// <summary>
	/// Only the finger id is cleared; animation and pop-up flags keep their values.
	/// </summary>
	public virtual void Reset()
	{
		lastFingerId = -1;
	}
	
	public virtual void Update()
	{
		// isPause stops everything below, the back key included. Pop-ups, scene changes and a
		// banner purchase set it.
		if(isPause)
		{
			return;
		}
        
        // Releasing the first touch skips the star animation; because starAnimating is now false,
        // the code below already treats the animation as done in this same frame.
        if ( starAnimating )
		{
			if ( Input.touchCount!=0 ) {
				Touch aTouch = Input.GetTouch( 0 );
				if(aTouch.phase == TouchPhase.Ended)
				{
					skipAnimator();
				}
			}
		}

        // Priority is trial, then unlock, then rating, then the back key, and none of them runs
        // while stars animate. While a pop-up flag waits for its delay, its branch is still taken,
        // so the back key is ignored.
        if (!starAnimating && isShowTrialPop)
        {
            if (Time.realtimeSinceStartup - WaitPopUpTime > PopUpHandleTime)
            {
                isShowTrialPop = false;
                setPopPause(true);
                gameTrialHandler.setDisplayData(gameObject, OptionMode.GamePage);
                gameTrialHandler.showPage(true);
            }
        }
	    else if (!starAnimating && isShowUnlockPop)
		{
			if(Time.realtimeSinceStartup - WaitPopUpTime > PopUpHandleTime)
			{
				isShowUnlockPop = false;
				setPopPause(true);
				// Only the first mode with a pending stage is shown and cleared. Calling
				// checkUnlockPopUp again raises the flag for the next one still pending.
				for(int mode = 0 ; mode < 3 ; ++mode )
				{
					if(unlockPop[mode] != -1)
					{
						gameUnlockHandler.setDisplayData(gameObject, OptionMode.GamePage, mode, unlockPop[mode]);
						gameUnlockHandler.showPage(true);
						unlockPop[mode] = -1;
						break;
					}
				}
			}
		}
		else if(!starAnimating && isShowRatingPop)
		{
			if(Time.realtimeSinceStartup - WaitPopUpTime > PopUpHandleTime)
			{
				isShowRatingPop = false;
				setPopPause(true);
				gameRatingHandler.setDisplayData(gameObject, OptionMode.GamePage);
				gameRatingHandler.showPage(true);
			}
		}
		else if(Paladin.Util.Utility.onBack_check())
		{
			openLevelSelect2();
		}
		else
		{
            // With starLevel 3 and a 0.55 s interval, stars appear about 0.55, 1.10 and 1.65 s
            // after updateResults; the animation ends one interval later, at about 2.2 s, and time
            // stops 3 s after that, at about 5.2 s.
            if (starAnimating)
            {
                if (starAnimatingIndex < starLevel)
                {
                    if (Time.realtimeSinceStartup - starAnimatingTimeStart > starAnimatingInterval)
                    {
                        // Game time runs while stars are revealed and is stopped again once the
                        // final wait ends.
                        Time.timeScale = 1;
                        Stars[starAnimatingIndex].gameObject.SetActive(true);
                        starAnimatingIndex++;
                        starAnimatingTimeStart = Time.realtimeSinceStartup;

                        // Puts the handler back at the origin, undoing the random shake that
                        // OnStarAnimatingFinish applies.
                        int TransPosx = 0;
                        transform.localPosition = new Vector3(TransPosx, transform.localPosition.y, transform.localPosition.z);
                        int TransPosy = 0;
                        transform.localPosition = new Vector3(transform.localPosition.x, TransPosy, transform.localPosition.z);
                    }
                }
                else
                {
                    if (Time.realtimeSinceStartup - starAnimatingTimeStart > starAnimatingInterval)
                    {
                        starAnimating = false;
                        waitStarAnimatingFinish = true;

                        int TransPosx = 0; //iOS裝置以star的pivot為原點做動畫，android以stars的node為原點做動畫
                        transform.localPosition = new Vector3(TransPosx, transform.localPosition.y, transform.localPosition.z);
                        int TransPosy = 0;
                        transform.localPosition = new Vector3(transform.localPosition.x, TransPosy, transform.localPosition.z);
                        // Stamped here so pop-ups wait PopUpHandleTime after the last star step.
                        WaitPopUpTime = Time.realtimeSinceStartup;
						cashAnimatingObject.SetActive(true);
                    }
                }
            }

            if (waitStarAnimatingFinish)
            {
                if (Time.realtimeSinceStartup - starAnimatingTimeStart > waitStarAnimatingFinishTime)
                {
                    waitStarAnimatingFinish = false;
                    Time.timeScale = 0;
                }
            }
        }
    }

    /// <summary>
    /// Jumps to the finished state: every earned star is shown at rest with its tweens off and its
    /// particles hidden, the cash icon is shown with its sound component enabled, and time is
    /// stopped. With starLevel 0 it shows no stars.
    /// </summary>
    public virtual void skipAnimator()
    {
        starAnimating           = false;
        waitStarAnimatingFinish = false;
        Time.timeScale          = 0;

		int TransPosx = 0; //iOS裝置以star的pivot為原點做動畫，android以stars的node為原點做動畫
		transform.localPosition = new Vector3(TransPosx, transform.localPosition.y, transform.localPosition.z);
		int TransPosy = 0;
		transform.localPosition = new Vector3(transform.localPosition.x, TransPosy, transform.localPosition.z);

        for (int star = 0; star < starLevel; ++star)
        {
            Stars[star].gameObject.SetActive(true);
			((TweenScale)Stars[star].GetComponent(typeof(TweenScale))).enabled = false;
			((TweenRotation)Stars[star].GetComponent(typeof(TweenRotation))).enabled = false;
			Stars[star].transform.localScale = Vector3.one;
			Stars[star].transform.localRotation = Quaternion.identity;
			starParticalObject[star].SetActive(false);
        }
		cashAnimatingObject.SetActive(true);
		((TweenScale)cashAnimatingObject.GetComponent(typeof(TweenScale))).enabled = false;
		((TweenRotation)cashAnimatingObject.GetComponent(typeof(TweenRotation))).enabled = false;
		cashAnimatingObject.transform.localScale = Vector3.one;
		cashAnimatingObject.transform.localRotation = Quaternion.identity;
			((AudioDynamicObjectOnStart)cashAnimatingObject.GetComponent(typeof(AudioDynamicObjectOnStart))).enabled = true;
    }

	/// <summary>
	/// True while stars are being revealed or during the wait before time stops.
	/// </summary>
	public virtual bool checkAnimationEvent()
	{
		return starAnimating || waitStarAnimatingFinish;
	}

    /// <summary>
    /// True while any pop-up is pending; button handlers use it to ignore clicks.
    /// </summary>
    public virtual bool checkSpecialEvent()
    {
        return (isShowUnlockPop || isShowRatingPop || isShowTrialPop);
    }

    /// <summary>
    /// Reads the run statistics from args, fills every result row, rates and saves the run, then
    /// overwrites args[0], args[5] and args[6] for the leaderboards, so the caller's array changes.
    /// The steps have to stay after the scoring reads because they reuse those slots.
    /// </summary>
    public virtual void updateResults(int []args,bool isDead)
    {
		// update daily gift
		bool dailyGift = ConstInstance.checkGetDailyGift();
        // The daily gift counter resumes only when the player did not quit the run.
        if (!gameControl.isSelfWantToExit)
        {
		    if(dailyGift)
			    ConstInstance.resumeDailyGiftCount();    
        }

		ConstInstance.resumeFreeCoinCount(2);

        if (ConstInstance.isTeaching() && teachLuckButton != null) {
            for (int i = 0; i < teachLuckButton.Length; i++)
                if (teachLuckButton[i] != null)
                    teachLuckButton[i].gameObject.SetActive(false);
        }
        
		ConstInstance.refreshFlashedComboKill();
        	
		// The main index is shown as stored and the sub index plus one; indices 2 and 0 read
		// "2-1".
		StageNameText.text = ConstInstance.mainLevelSelectIndex + "-" + (ConstInstance.subLevelSelectIndex + 1);
		
		// show unused item
		switch(ConstInstance.gameMode)
		{
			case GameMode.Campaign: 	
				break;
			case GameMode.Assault:  	
				break;
			case GameMode.Snipe: 		
				ArgText[5].gameObject.SetActive(false);
				Value1Text[5].gameObject.SetActive(false);
				Value2Text[5].gameObject.SetActive(false);
				break;
			case GameMode.Survival: 	
				ArgText[5].gameObject.SetActive(false);
				Value1Text[5].gameObject.SetActive(false);
				Value2Text[5].gameObject.SetActive(false);
				break;
			case GameMode.Hostage:
				ArgText[1].spriteName = "result_font_hostages saved";
				ArgText[1].MakePixelPerfect();
				ArgText[5].gameObject.SetActive(false);
				Value1Text[5].gameObject.SetActive(false);
				Value2Text[5].gameObject.SetActive(false);
				break;
			case GameMode.VIP:
				ArgText[1].spriteName = "result_font_vip hp";
				ArgText[1].MakePixelPerfect();
				ArgText[5].gameObject.SetActive(false);
				Value1Text[5].gameObject.SetActive(false);
				Value2Text[5].gameObject.SetActive(false);
				break;
			case GameMode.Boss:
				ArgText[1].spriteName = "result_font_time";
				ArgText[1].MakePixelPerfect();
				ArgText[5].spriteName = "result_font_enemy kills";
				ArgText[5].MakePixelPerfect();
				Value1Text[5].color = Color.white;
				Value2Text[5].color = Color.white;
				break;
			case GameMode.Hunting:
				StageNameText.gameObject.SetActive(false);
				StageName.spriteName = "result_font_Hunting";
				StageName.MakePixelPerfect();
				ArgText[1].spriteName = "result_font_prey";
				ArgText[1].MakePixelPerfect();
				ArgText[4].gameObject.SetActive(false);
				Value1Text[4].gameObject.SetActive(false);
				Value2Text[4].gameObject.SetActive(false);
				ArgText[5].gameObject.SetActive(false);
				Value1Text[5].gameObject.SetActive(false);
				Value2Text[5].gameObject.SetActive(false);
				break;
				
		}
		// The weights come from the level table. Indices 4 to 7 weight the objective, accuracy,
		// args[4] and args[0] rows.
		int []ScoreWeight = LevelData.EvaluateScore[ConstInstance.mainLevelSelectIndex][ConstInstance.subLevelSelectIndex];
		int totalScore =0, count = 0;
		
        Value2Text[1].text = "" + (ConstInstance.gameMode == GameMode.Boss ? args[8] : args[2]);
		// Hunting, Hostage and VIP score args[2] times weight 4, Boss scores args[8] times weight
		// 4, and other modes take args[5] unweighted. For example, Hostage with 3 saved and weight
		// 200 gives 600.
		count = ConstInstance.gameMode == GameMode.Hunting
				|| ConstInstance.gameMode == GameMode.Hostage
				|| ConstInstance.gameMode == GameMode.VIP
			  ? args[2] * ScoreWeight[4]
			  : (ConstInstance.gameMode != GameMode.Boss ? args[5] : args[8] * ScoreWeight[4]);
        totalScore += count;
        Value1Text[1].text = "" + count;

        // Integer percentage, and 0 when args[4] is 0. With args[1] 40 and args[4] 60, 4000/60
        // gives 66%, which scores (66-30) times weight 5; at 30% or below the row scores 0.
        int accuracy = args[4] <= 0 ? 0 : Mathf.RoundToInt(args[1]*100/ args[4]);
        Value2Text[2].text = accuracy + "%";
        count = (accuracy <= 30 ? 0 : (accuracy - 30)) * ScoreWeight[5];
        totalScore += count;
        Value1Text[2].text = "" + count;
		Value3Text[2].text = "("+ accuracy +"-30) x 20 =";
		
        Value2Text[3].text = "" + args[4];
        count = args[4] * ScoreWeight[6];
        totalScore += count;
        Value1Text[3].text = "" + count;

        // Hunting shows args[8] and adds args[9] as points unchanged, in red. Other modes show
        // args[0] and weight it by index 7.
        Value2Text[4].text = "" + (ConstInstance.gameMode == GameMode.Hunting ? args[8] : args[0]);
        Value2Text[4].color = (ConstInstance.gameMode == GameMode.Hunting ? Color.red : Color.white);
        count = ConstInstance.gameMode == GameMode.Hunting ? args[9] : args[0] * ScoreWeight[7];
        totalScore += count;
        Value1Text[4].text = "" + count;
        Value1Text[4].color = (ConstInstance.gameMode == GameMode.Hunting ? Color.red : Color.white);
        // Row 5 is hidden for Hunting. Boss shows args[2] and adds args[5]; other modes show
        // args[8] and add args[9].
        if(ConstInstance.gameMode != GameMode.Hunting)
        {
            Value2Text[5].text = "" + (ConstInstance.gameMode != GameMode.Boss ? args[8] : args[2]);
            count = ConstInstance.gameMode != GameMode.Boss ? args[9] : args[5];
            totalScore += count;
            Value1Text[5].text = "" + count;
        }
		
		Value1Text[7].text = "" + totalScore;

		currentLevel = ConstInstance.getCurrentLevel();
		// A death gives zero stars whatever the score. Zero stars skip the animation, so the cash
		// icon appears at once.
		starLevel = isDead ? 0 : ConstInstance.updateEvaluateLevel(totalScore);
		starAnimatingObject.SetActive(true);
		starAnimating = starLevel != 0;
        if (starAnimating)
        {
            starAnimatingIndex = 0;
            starAnimatingTimeStart = Time.realtimeSinceStartup;
            starParticleObject.SetActive(true);
        }
        else
            skipAnimator();


        if (ConstInstance.useVELNENO_IAP && !ConstInstance.isTeaching() && !gameControl.isSelfWantToExit)
        {
            // On VELNENO builds the purchase banner appears only when the run earned fewer than
            // three stars.
            if (starLevel != 3)
                showBanner();
        }

		// Zero stars submit 0 as the candidate best score, and the label shows what
		// updateBestScore returns.
		Value1Text[6].text = "" + ConstInstance.updateBestScore(starLevel <= 0 ? 0 : totalScore);
		
		Value2Text[0].text = "" + args[6];
		// Cash is collected plus starLevel times the coefficient; 120 collected, 2 stars and a
		// coefficient of 50 give a bonus of 100 and cash of 220.
		int bonus = starLevel * ConstInstance.getEvaluateCoefficient();
		Value3Text[0].text = "" + bonus;
		int cash = args[6] + bonus;
		Value1Text[0].text = "" + cash;
		
		// for booty dialog
		int first  = LevelData.SafeHouseLevelDrop[ConstInstance.mainLevelSelectIndex][0];
		int second = LevelData.SafeHouseLevelDrop[ConstInstance.mainLevelSelectIndex][1];
		if(first != -1)
		{
			bootyItem1.spriteName = LevelData.bootyItemSpritePrefix + (first + 1);
		}
		bootyItem1.gameObject.SetActive(second != -1);
		if(first != -1)
		{
			bootyText1.text = "" + ConstInstance.playerInfo.safeHouseItem[first];
		}
		bootyText1.gameObject.SetActive(second != -1);
		if(first != -1)
		{
			bootyItem2.spriteName = LevelData.bootyItemSpritePrefix + ((second == -1 ? first : second) + 1);
		}
		bootyItem2.gameObject.SetActive(first != -1);
		if(first != -1)
		{
			bootyText2.text = "" + ConstInstance.playerInfo.safeHouseItem[second == -1 ? first : second];
		}
		bootyText2.gameObject.SetActive(first != -1);
		// The player's count of each dropped item is added at index item*2+1 of SafeHouseItems[1];
		// item 3 goes to index 7. The result is then stored.
		if(first != -1)
        	ConstInstance.SafeHouseItems[1][first*2+1] += ConstInstance.playerInfo.safeHouseItem[first];
		if(second != -1)
			ConstInstance.SafeHouseItems[1][second*2+1] += ConstInstance.playerInfo.safeHouseItem[second];
		ConstInstance.storeData(StoreDataType.SafeHouse,true);
        
		// Progress, and with it unlockPop and isStageChanged, changes only on a clear. After a
		// death, unlockPop keeps its earlier contents.
		if(!isDead)
        {
            unlockPop = ConstInstance.updateLevelProgress();
            isStageChanged  = (unlockPop[3] == 1);
        }

		// Play Next is enabled only when a next level exists, meaning a non-zero vector, and it
		// passes the version check. isShowNextLevel is only ever set to true here.
		Vector2 nextLevelIndex = ConstInstance.getNextLevel();        
        if (nextLevelIndex != Vector2.zero && ConstInstance.VersionLevelCheck((int)nextLevelIndex.x))
        {
            PlayNextButton.isEnabled = true;
            isShowNextLevel = true;
        }
        else
        {
            PlayNextButton.isEnabled = false;
        }
		
		bool buyAmmoable = ConstInstance.updateEquipmentInfo();
        BuyAmmoButton.isEnabled				= buyAmmoable;
		
        ConstInstance.playerInfo.getEquipmentInfo();
		
		ConstInstance.updatePlayerCash(cash);
        int Playtime = (int)Time.timeSinceLevelLoad;
		// Whole seconds since the scene loaded replace args[0], and args[5] becomes 1 for a clear
		// or 0 for a death, before the leaderboard update.
		args[0] = Playtime;
		args[5] = (isDead ? 0 : 1);
		args[6] = cash;
		ConstInstance.updateLeaderBoards(args);
		
		ConstInstance.checkArchievements();
		
        if(!isDead)
        {
            // One is taken off per clear; checkRatingPopUp arms the rating pop-up once this
            // reaches 0 or below.
            ConstInstance.currentPassingCount--;
			ConstInstance.storeData(StoreDataType.Rating,true);
        }
		ConstInstance.writeFile(true);
        if (!gameControl.isSelfWantToExit)
            FlurryUtil.FlurryPlayGame(starLevel);
    }

	/// <summary>
	/// Arms the unlock pop-up for the first pending mode. If none is pending, it clears the flag
	/// and, when a rating pop-up waits, restarts its delay so the rating waits the full time after
	/// the previous pop-up.
	/// </summary>
	public virtual void checkUnlockPopUp()
	{
		for(int mode = 0; mode < 3 ; ++mode)
		{
			if(unlockPop[mode] != -1)
			{
				if (Debug.isDebugBuild)
                    Debug.Log("GameResultHandler unlock mode="+mode+",stage="+ unlockPop[mode]);
				isShowUnlockPop = true;
				WaitPopUpTime = Time.realtimeSinceStartup;
				return;
			}
		}
		isShowUnlockPop = false;
        if (isShowRatingPop) WaitPopUpTime = Time.realtimeSinceStartup;
	}

	public virtual void checkRatingPopUp()
	{
		// The rating pop-up is armed only when rating is enabled, no rating bonus has been
		// recorded, and the pass countdown has run out.
		if(ConstInstance.isNoRating) return;

		if(ConstInstance.hasRatingBonus == 0 && ConstInstance.currentPassingCount <=0)
		{
			isShowRatingPop = true;
			WaitPopUpTime = Time.realtimeSinceStartup;	
		}
	}

    public virtual void checkTrialPopUp()
    {
        // The trial pop-up appears only in teaching levels other than sub level 0, and not when
        // the player quit.
        if (ConstInstance.isTeaching() && ConstInstance.teachingSubLevel != 0 && gameTrialHandler != null && !gameControl.isSelfWantToExit)
        {
            isShowTrialPop = true;
            WaitPopUpTime = Time.realtimeSinceStartup;	
        }
    }
	
	public virtual void resetHandler()
	{
		// Clears the finger id, turns ads off, then resets gameControl.
		Reset();
		showAD(false);
		gameControl.reset();
	}

	/// <summary>
	/// Runs as each star's animation ends. starAnimatingIndex has already moved past the star that
	/// was just shown, so index - 1 picks its particles. The int Random.Range excludes its upper
	/// bound, so the shake offset is -2 to 1 on each axis.
	/// </summary>
	public virtual void OnStarAnimatingFinish()
	{
		if(starAnimating == false)
		{
			return;
		}

		int TransPosx = UnityEngine.Random.Range(-2,2);
		transform.localPosition = new Vector3(TransPosx, transform.localPosition.y, transform.localPosition.z);
		int TransPosy = UnityEngine.Random.Range(-2,2);
		transform.localPosition = new Vector3(transform.localPosition.x, TransPosy, transform.localPosition.z);
        starParticalObject[starAnimatingIndex - 1].SetActive(true);
        ParticleSystem[] partical = starParticalObject[starAnimatingIndex - 1].GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < partical.Length; ++i)
            if (partical[i] != null) partical[i].Play();

	}

    public virtual void OnCashAnimatingFinish()
    {
    	((AudioDynamicObjectOnStart)cashAnimatingObject.GetComponent(typeof(AudioDynamicObjectOnStart))).enabled = true;
    }

    public virtual void OnClickRetry(GameObject gameObject)
    {
		if(checkSpecialEvent())
		{
			return;
		}

		ConstInstance.PlaySound((int)SoundIdx.Button);			
        if (Debug.isDebugBuild) Debug.Log("GameResultHandler OnClickRetry");
		// Pausing first stops Update from acting during the reload.
		isPause = true;
		resetHandler();
        Application.LoadLevel(Application.loadedLevelName);
    }

    public virtual void OnClickPlay(GameObject gameObject)
    {
		if(checkSpecialEvent())
		{
			return;
		}

		ConstInstance.PlaySound((int)SoundIdx.Button);			
        if (Debug.isDebugBuild) Debug.Log("GameResultHandler OnClickPlay");
        isPause = true;
		resetHandler();
		// Moves to the next level, then fades to its scene when it differs from the current one,
		// and otherwise reloads the current scene.
		ConstInstance.setLevelIndex(ConstInstance.getNextLevel());
        if (Debug.isDebugBuild) Debug.Log("GameResultHandler mainIndex=" + ConstInstance.mainLevelSelectIndex + ",subIndex=" + ConstInstance.subLevelSelectIndex);
        if (LevelResourceLoader.getLevelName() != Application.loadedLevelName)
            ConstInstance.instance.levelLoadFade.FadeAndLoadLevel(LevelResourceLoader.getLevelName());
        else
            Application.LoadLevel(Application.loadedLevelName);
    }

    public virtual void openLevelSelect(GameObject gameObject)
    {
		if(checkSpecialEvent())
		{
			return;
		}

		ConstInstance.PlaySound((int)SoundIdx.Back);			
        if (Debug.isDebugBuild) Debug.Log("GameResultHandler openLevelSelect");	
		openLevelSelect2();
	}

    /// <summary>
    /// Also reached from Update through the back key. Leaving teaching sub level 0 clears the trial
    /// equipment and advances the teaching step.
    /// </summary>
    public virtual void openLevelSelect2()
    {
        if (checkSpecialEvent())
        {
            return;
        }

        showAD(false);
        isPause = true;

        if (!gameControl.isSelfWantToExit && ConstInstance.isTeaching() && ConstInstance.teachingSubLevel == 0)
        {
            ConstInstance.hasEquipTrial = 0;
            ConstInstance.updateTeach();
        }
        resetHandler();

        // The training opened by the gun shop's Try goes back to the gun shop (it reopens on the
        // item tried).
        ConstInstance.instance.levelLoadFade.FadeAndLoadLevel(ConstInstance.openTrainingfromStore ? "GunShop" : "GameLevelSelect", true);
    }

    public virtual void OnClickBuy(GameObject gameObject)
	{
		// Skipping first finishes the animation, so only a pending pop-up can block the store. The
		// results are hidden while ads stay on.
		skipAnimator();
		if(checkAnimationEvent() || checkSpecialEvent())
		{
			return;
		}
		
		ConstInstance.PlaySound((int)SoundIdx.Button);			
        if (Debug.isDebugBuild) Debug.Log("GameResultHandler OnClickBuy");
		Reset();
		showGameResult(false, true);
		gameStoreHandler.showGameStore(true);
	}

    public virtual void openStore()
    {
		if(checkSpecialEvent())
		{
			return;
		}

		ConstInstance.PlaySound((int)SoundIdx.Button);			
        if (Debug.isDebugBuild) Debug.Log("GameResultHandler openStore");
		
		showAD(false);
		isPause = true;
		resetHandler();
		// Tells the gun shop it was opened from a game.
		ConstInstance.openStorefromGame = true;
		ConstInstance.instance.levelLoadFade.FadeAndLoadLevel("GunShop", true);
	}
	
	public virtual void openDailyGift()
	{
		if(checkSpecialEvent())
		{
			return;
		}
		ConstInstance.PlaySound((int)SoundIdx.Button);
		Reset();
		// Hides the results and ads, then opens the mission page.
		showGameResult(false, false);
		missionEventHandler.showPage();
	}

	public virtual void setPopPause(bool pause)
	{
		isPause = pause;
	}	

	public virtual void updateNewGUITexture()
	{
		bool []remind = ConstInstance.getGunRemindState();
		shopAlert.SetActive(!ConstInstance.useVELNENO_IAP && (remind[0] || remind[1] || remind[2] || remind[3]));
        if (shopAlertVELNENO != null) shopAlertVELNENO.SetActive(ConstInstance.useVELNENO_IAP && (remind[0] || remind[1] || remind[2] || remind[3]));
		// remind[0] is reused for the bullet reminder once the gun alerts are set.
		remind[0] = ConstInstance.checkBuyBulletRemind();
		bulletAlert.SetActive(remind[0]);
	}

    public virtual void showBanner()
    {
        if (bannerPanel != null)
        {
            updateBanner();
            bannerPanel.SetActive(true);
        }
    }

    public virtual void updateBanner()
    {
		// banner_2 shows while the first-buy item's status is still 0.
		banner.spriteName = ConstInstance.itemStatus[IAPData.Item_VELNENO_FirstBuy] == 0 ? "banner_2" : "banner_1";
    }

    /// <summary>
    /// Buys the first-buy item until it is owned, and Gold4 after that. isPause blocks Update and
    /// repeat clicks until the purchase coroutine returns, and the banner is refreshed only on
    /// success.
    /// </summary>
    public virtual IEnumerator OnBannerClick()
    {
        if (checkAnimationEvent() || checkSpecialEvent() || isPause) yield break;
        isPause = true;

        if (Debug.isDebugBuild) Debug.Log("OnBannerClick");
		ConstInstance.PlaySound(0);

        int itemIdx = ConstInstance.itemStatus[IAPData.Item_VELNENO_FirstBuy] != 0 ? IAPData.Item_Idx_Gold4 : IAPData.Item_VELNENO_FirstBuy;
        yield return StartCoroutine(IAPData.instance.doItemPurchase(itemIdx));
        if (Debug.isDebugBuild) Debug.Log("GameResultHandler OnBannerClick, isPurchaseSucceeded: " + IAPData.instance.isPurchaseSucceeded());
        if (IAPData.instance.isPurchaseSucceeded())
        {
			IAPData.instance.PurchaseWork(itemIdx);
            updateBanner();
        }

        isPause = false;
    }

}
