/*
 * Runs the mission event page: it lays mission event entries from ConstInstance.missionEventData
 * onto a fixed set of item objects, slides new entries in from the left and claimed ones out to
 * the right, and pays rewards into the player's cash or coin. showPage clears every item and calls
 * setShowPage, which refreshes the mission data when needed, fills free item slots and updates all
 * shown items. Claiming a reward starts a slide-out tween whose finish callback re-runs
 * setShowPage, so a new entry can take the emptied position. isAnimation blocks further claims
 * until that callback has run. When gameResultHandler is set, the page also shows an ad and
 * returns to the game results on exit.
 */
using System;
using System.Runtime.CompilerServices;
using Paladin.Util;
using UnityEngine;

[Serializable]
public class MissionEventHandler : MonoBehaviour
{
	/// <summary>
	/// Root object of the page; setShowPage switches it on and off.
	/// </summary>
	public GameObject missionEventGameObj;

	/// <summary>
	/// Each object must carry a MissionEventItem and a TweenPosition component; the array order
	/// also fixes the slot order used when filling entries.
	/// </summary>
	public GameObject[] missionEventItemObject;

	public UILabel cashText;

	public UILabel coinText;

	/// <summary>
	/// Last value read from ConstInstance; updateCash and updateCoin refresh these together with
	/// their labels.
	/// </summary>
	private int currentCash;

	private int currentCoin;

	/// <summary>
	/// setShowPage disables the main and tab cameras while the page is shown and enables the popup
	/// camera, then reverses this on hide; any of the three may be left unset.
	/// </summary>
	public UICamera uiCamera_Main;

	public UICamera uiCamera_Tab;

	public UICamera uiCamera_PopUp;

	/// <summary>
	/// Only one of these is expected to be set: gameLevelSelectMain is refreshed on exit, while a
	/// set gameResultHandler enables the ad and a return to the results screen.
	/// </summary>
	public GameLevelSelectMain gameLevelSelectMain;

	public GameResultHandler gameResultHandler;

	/// <summary>
	/// Home local position of each item, captured once in Awake; slide tweens start or end at these
	/// points and are chosen by an item's posIdx.
	/// </summary>
	private Vector3[] itemPos;

	private MissionEventPageMode displayMode;

	/// <summary>
	/// True from a reward claim until the slide-out tween calls onFinished.
	/// </summary>
	private bool isAnimation;

	/// <summary>
	/// Created lazily on the first showAD call and then reused, so the ad provider is fixed for the
	/// object's lifetime.
	/// </summary>
	private object adViewer;

	public MissionEventHandler()
	{
		displayMode = MissionEventPageMode.GamePage;
	}

	public virtual void Awake()
	{
		// Must run before any tween, since items are later moved off-screen and their starting
		// positions would be lost.
		itemPos = new Vector3[missionEventItemObject.Length];
		for (int i = 0; i < missionEventItemObject.Length; i++)
		{
			itemPos[i] = missionEventItemObject[i].transform.localPosition;
		}
	}

	public virtual void Start()
	{
		// Fills both currency labels once at start-up; later changes refresh them only through a
		// reward claim.
		updateCash();
		updateCoin();
	}

	public virtual void init()
	{
		// Marks every item as empty, so the next setShowPage reassigns all entries and slides each
		// one in again.
		for (int i = 0; i < missionEventItemObject.Length; i++)
		{
			MissionEventItem missionEventItem = missionEventItemObject[i].GetComponent(typeof(MissionEventItem)) as MissionEventItem;
			missionEventItem.missionDataIndex = -1;
		}
	}

	public virtual void setDisplayMode(MissionEventPageMode mode)
	{
		displayMode = mode;
	}

	/// <summary>
	/// Acts only when gameResultHandler is set, so the ad appears only on the results page. The
	/// viewer type comes from the first enabled flag in the order AdMob, Adwo, Umeng, FenriRel.
	/// With none enabled, adViewer stays null and nothing happens.
	/// </summary>
	public virtual void showAD(object isShow)
	{
		if (gameResultHandler != null)
		{
			if (global::Boo.Lang.Runtime.RuntimeServices.EqualityOperator(adViewer, null))
			{
				if (ConstInstance.useAdMob)
				{
					adViewer = new AdMobViewer((int)ConstInstance.operatorChannel, (int)ConstInstance.buildLocal, false);
				}
				else if (ConstInstance.useAdwo)
				{
					adViewer = new AdwoViewer((int)ConstInstance.operatorChannel, (int)ConstInstance.buildLocal, false);
				}
				else if (ConstInstance.useUmeng)
				{
					adViewer = new UmengViewer((int)ConstInstance.operatorChannel, (int)ConstInstance.buildLocal, false);
				}
				else if (ConstInstance.useFenriRelOfferBanner)
				{
					adViewer = new FenriRelViewer();
				}
			}
			if (!global::Boo.Lang.Runtime.RuntimeServices.EqualityOperator(adViewer, null))
			{
				if (ConstInstance.useAdMob)
				{
					(adViewer as AdMobViewer).setupAds(global::Boo.Lang.Runtime.RuntimeServices.UnboxBoolean(isShow), 81, ConstInstance.showAdMobDebug);
				}
				else if (ConstInstance.useAdwo)
				{
					(adViewer as AdwoViewer).setupAds(global::Boo.Lang.Runtime.RuntimeServices.UnboxBoolean(isShow), 81, ConstInstance.showAdMobDebug);
				}
				else if (ConstInstance.useUmeng)
				{
					(adViewer as UmengViewer).setupAds(global::Boo.Lang.Runtime.RuntimeServices.UnboxBoolean(isShow), 81, ConstInstance.showAdMobDebug);
				}
				else if (ConstInstance.useFenriRelOfferBanner)
				{
					(adViewer as FenriRelViewer).setupAds(global::Boo.Lang.Runtime.RuntimeServices.UnboxBoolean(isShow), 81, ConstInstance.showAdMobDebug);
				}
			}
		}
	}

	/// <summary>
	/// init must run before setShowPage so every entry is laid out fresh; showAD(true) only acts on
	/// the results page.
	/// </summary>
	public virtual void showPage()
	{
		init();
		setShowPage(true);
		showAD(true);
	}

	public virtual void setShowPage(bool isShow)
	{
		// The camera switch makes the popup the only UI layer taking input while the page is open.
		NGUITools.SetActive(missionEventGameObj, isShow);
		if (uiCamera_Main)
		{
			uiCamera_Main.enabled = !isShow;
		}
		if (uiCamera_Tab)
		{
			uiCamera_Tab.enabled = !isShow;
		}
		if (uiCamera_PopUp)
		{
			uiCamera_PopUp.enabled = isShow;
		}
		if (!isShow)
		{
			return;
		}
		int i = 0;
		int k = 0;
		int slot = 0;
		MissionEventItem missionEventItem = null;
		MissionEventItem otherItem = null;
		int changeableCount = 0;
		// Counts changeable entries among the first missionEventItemObject.Length data entries;
		// with more data entries than items, the count can never reach the data length below.
		for (i = 0; i < missionEventItemObject.Length; i++)
		{
			if (i < ConstInstance.missionEventData.Length && ConstInstance.missionEventData[i].getCanChangeEvent())
			{
				changeableCount++;
			}
		}
		// Only when every entry is changeable are new events drawn from the total star count and
		// their completion checked again.
		if (changeableCount == ConstInstance.missionEventData.Length)
		{
			ConstInstance.missionEventData = MissionData.getMissionEvent(ConstInstance.missionEventData, ConstInstance.getAllStageStar());
			ConstInstance.missionEventData = MissionData.checkMissionEventCompleted(ConstInstance.missionEventData, ConstInstance.missionEventAct);
		}
		// Each non-changeable entry i either already has an item or gets the item at index slot;
		// slot rises at most once per i, so it never passes i and stays within the array.
		for (i = 0; i < missionEventItemObject.Length; i++)
		{
			if (i >= ConstInstance.missionEventData.Length || ConstInstance.missionEventData[i].getCanChangeEvent())
			{
				continue;
			}
			bool found = false;
			// A match means entry i is already on screen; slot then moves past it so the next new
			// entry is not put on that item.
			for (k = 0; k < missionEventItemObject.Length; k++)
			{
				missionEventItem = (missionEventItemObject[k].GetComponent(typeof(MissionEventItem)) as MissionEventItem);
				if (missionEventItem.missionDataIndex != -1 && missionEventItem.missionDataIndex == i)
				{
					found = true;
					slot++;
					break;
				}
			}
			if (found)
			{
				continue;
			}
			// If the item at slot is taken by another entry, entry i is skipped for this pass and
			// slot stays put.
			missionEventItem = (missionEventItemObject[slot].GetComponent(typeof(MissionEventItem)) as MissionEventItem);
			if (missionEventItem.missionDataIndex != -1)
			{
				continue;
			}
			int freePos = 0;
			// Marks the positions held by every assigned item, so the new entry takes the lowest
			// free one; if all are taken, freePos stays 0.
			bool[] usedPos = new bool[itemPos.Length];
			for (k = 0; k < missionEventItemObject.Length; k++)
			{
				otherItem = (missionEventItemObject[k].GetComponent(typeof(MissionEventItem)) as MissionEventItem);
				if (otherItem.missionDataIndex == -1)
				{
					continue;
				}
				for (int j = 0; j < itemPos.Length; j++)
				{
					if (otherItem.posIdx == j)
					{
						usedPos[j] = true;
						break;
					}
				}
			}
			for (k = 0; k < usedPos.Length; k++)
			{
				if (!usedPos[k])
				{
					freePos = k;
					break;
				}
			}
			missionEventItemObject[slot].SetActive(true);
			// Example: after entry 1 at position 1 is claimed, entries 0 and 2 hold positions 0
			// and 2, so a new entry 1 gets position 1 and slides from x = -1000 to itemPos[1].
			Vector3 localPosition = itemPos[freePos];
			localPosition.x = -1000f;
			initTweenPosition(missionEventItemObject[slot], localPosition, itemPos[freePos]);
			missionEventItem.setProperty(i, ConstInstance.missionEventData[i], freePos);
			slot++;
		}
		// Hides empty items and redraws assigned ones so their progress and button state match the
		// possibly refreshed data.
		for (i = 0; i < missionEventItemObject.Length; i++)
		{
			otherItem = (missionEventItemObject[i].GetComponent(typeof(MissionEventItem)) as MissionEventItem);
			if (otherItem.missionDataIndex == -1)
			{
				missionEventItemObject[i].SetActive(false);
			}
			else
			{
				otherItem.setProperty(otherItem.missionDataIndex, ConstInstance.missionEventData[otherItem.missionDataIndex], otherItem.posIdx);
			}
		}
	}

	public virtual void Update()
	{
		// Polls each frame; a true result closes the page the same way as the back button, but
		// without its sound.
		if (Utility.onBack_check())
		{
			OnButtonBack2();
		}
	}

	public virtual void OnButtonBack(GameObject gameObject)
	{
		// The button path adds the back sound and a debug log before the shared close path.
		ConstInstance.PlaySound((int)SoundIdx.Back);
		if (Debug.isDebugBuild)
		{
			Debug.Log("MissionEveleHandler OnButtonBack()");
		}
		OnButtonBack2();
	}

	public virtual void OnButtonBack2()
	{
		OnButtonBack3();
	}

	public virtual void OnButtonBack3()
	{
		// Order matters on the results page: the page is hidden and its ad removed before the
		// results are shown again.
		setShowPage(false);
		if (gameLevelSelectMain)
		{
			gameLevelSelectMain.OnEnable();
		}
		if (gameResultHandler)
		{
			showAD(false);
			gameResultHandler.showGameResult(true);
		}
	}

	public virtual void OnButtonAwardReceived(GameObject gameObject)
	{
		// Ignores claims while a slide-out is still running, so one entry cannot be paid twice or
		// two tweens overlap.
		if (isAnimation)
		{
			return;
		}
		ConstInstance.PlaySound((int)SoundIdx.Button2);
		MissionEventItem missionEventItem = null;
		if (Debug.isDebugBuild)
		{
			Debug.Log("MissionEveleHandler OnButtonAwardReceived()");
		}
		missionEventItem = (gameObject.transform.parent.GetComponent(typeof(MissionEventItem)) as MissionEventItem);
		// Diamond rewards go to coins; every other reward kind is paid as cash. The amount comes
		// from getAwardValue, which reads its own kind check.
		if (missionEventItem.awardKind == MissionData.MISSION_REWARD_DIAMOND)
		{
			ConstInstance.updatePlayerCoin(missionEventItem.getAwardValue());
			updateCoin();
		}
		else
		{
			ConstInstance.updatePlayerCash(missionEventItem.getAwardValue());
			updateCash();
		}
		// The entry is marked as awarded before the event list is rebuilt from the star total and
		// checked again, so the rebuild sees the claim.
		ConstInstance.missionEventAward(missionEventItem.missionDataIndex);
		ConstInstance.missionEventData = MissionData.getMissionEvent(ConstInstance.missionEventData, ConstInstance.getAllStageStar());
		ConstInstance.missionEventData = MissionData.checkMissionEventCompleted(ConstInstance.missionEventData, ConstInstance.missionEventAct);
		// Moves the object whose array index equals the item's posIdx to x = 1000; its tween's
		// finish then calls onFinished.
		Vector3 localPosition = missionEventItemObject[missionEventItem.posIdx].transform.localPosition;
		localPosition.x = 1000f;
		setTweenPosition(missionEventItemObject[missionEventItem.posIdx], localPosition);
		// Cleared at once so the refill after the tween treats this item as free.
		missionEventItem.missionDataIndex = -1;
		// Saves the mission event data and writes the save file straight after the payout.
		ConstInstance.storeData(StoreDataType.MissionEvent, true);
		ConstInstance.writeFile(true);
		isAnimation = true;
	}

	public virtual void updateCash()
	{
		currentCash = ConstInstance.getPlayerCash();
		cashText.text = "" + currentCash;
		// Zero is shown in red, any other value in white.
		cashText.color = ((currentCash != 0) ? Color.white : Color.red);
	}

	public virtual void updateCoin()
	{
		currentCoin = ConstInstance.getPlayerCoin();
		coinText.text = "" + currentCoin;
		coinText.color = ((currentCoin != 0) ? Color.white : Color.red);
	}

	public virtual void checkItemNeedMove()
	{
		// Reached from onFinished; a full setShowPage pass refills the slot emptied by a claim.
		setShowPage(true);
	}

	public virtual void initTweenPosition(GameObject _go, Vector3 _pos_from, Vector3 _pos_to)
	{
		// Restarts the tween from the start with the given end points, without registering
		// onFinished, so slide-ins never re-trigger a refill.
		TweenPosition tween = _go.GetComponent<TweenPosition>();
		tween.ResetToBeginning();
		tween.from = _pos_from;
		tween.to = _pos_to;
		tween.Play();
	}

	public virtual void setTweenPosition(GameObject _go, Vector3 _pos_to)
	{
		// Defaults to registering onFinished, which is the claim path's behaviour.
		setTweenPosition(_go, _pos_to, true);
	}

	public virtual void setTweenPosition(GameObject _go, Vector3 _pos_to, bool _call)
	{
		TweenPosition tween = _go.GetComponent<TweenPosition>();
		tween.from = _go.transform.localPosition;
		tween.to = _pos_to;
		tween.ResetToBeginning();
		if (_call)
		{
			// Added as a one-shot delegate, so each claim triggers onFinished once and callbacks
			// do not pile up on the tween.
			EventDelegate.Add(tween.onFinished, new EventDelegate.Callback(onFinished), true);
		}
		tween.Play();
	}

	public virtual void onFinished()
	{
		if (Debug.isDebugBuild)
		{
			Debug.Log("MissionEveleHandler onFinished()");
		}
		// The refill runs before isAnimation clears, so claims stay blocked until the new layout
		// is placed.
		checkItemNeedMove();
		isAnimation = false;
	}

	public virtual void OnGUI()
	{
		// Debug-only test buttons drawn with immediate-mode GUI; they write into the first three
		// data entries directly, so they need at least three.
		if (ConstInstance.DebugMode)
		{
			int i = 0;
			float posY = 5f;
			float posX = 5f;
			// Buttons are 80 by 30 when both screen sides are under 960 pixels and 160 by 60
			// otherwise, stacked with a 5 pixel gap from y = 60.
			float width = (Screen.width < 960 && Screen.height < 960) ? 80 : 160;
			float height = (Screen.width < 960 && Screen.height < 960) ? 30 : 60;
			float stepY = height + 5f;
			MissionEventItem missionEventItem = null;
			posX = 25f;
			// Sets the first three entries' counts to 1000 and re-checks completion, so they show
			// as done.
			if (global::UnityEngine.GUI.Button(new Rect(posX, posY = 60f, width, height), "條件達成"))
			{
				ConstInstance.missionEventData[0].number = 1000;
				ConstInstance.missionEventData[1].number = 1000;
				ConstInstance.missionEventData[2].number = 1000;
				ConstInstance.missionEventData = MissionData.getMissionEvent(ConstInstance.missionEventData, ConstInstance.getAllStageStar());
				ConstInstance.missionEventData = MissionData.checkMissionEventCompleted(ConstInstance.missionEventData, ConstInstance.missionEventAct);
				setShowPage(true);
			}
			// These buttons differ only in the star count: each awards entries 0 to 2, clears all
			// items, draws events for that fixed star total (0, 15, 30, 48, 64, 84 or 104), marks
			// the first three as done and redraws.
			if (global::UnityEngine.GUI.Button(new Rect(posX, posY += stepY, width, height), "0星數取得任務"))
			{
				ConstInstance.missionEventAward(0);
				ConstInstance.missionEventAward(1);
				ConstInstance.missionEventAward(2);
				i = 0;
				while (i < missionEventItemObject.Length)
				{
					missionEventItem = (missionEventItemObject[i].GetComponent(typeof(MissionEventItem)) as MissionEventItem);
					missionEventItem.missionDataIndex = -1;
					i++;
				}
				ConstInstance.missionEventData = MissionData.getMissionEvent(ConstInstance.missionEventData, 0);
				ConstInstance.missionEventData[0].number = 1000;
				ConstInstance.missionEventData[1].number = 1000;
				ConstInstance.missionEventData[2].number = 1000;
				ConstInstance.missionEventData = MissionData.checkMissionEventCompleted(ConstInstance.missionEventData, ConstInstance.missionEventAct);
				setShowPage(true);
			}
			if (global::UnityEngine.GUI.Button(new Rect(posX, posY += stepY, width, height), "15星數取得任務"))
			{
				ConstInstance.missionEventAward(0);
				ConstInstance.missionEventAward(1);
				ConstInstance.missionEventAward(2);
				i = 0;
				while (i < missionEventItemObject.Length)
				{
					missionEventItem = (missionEventItemObject[i].GetComponent(typeof(MissionEventItem)) as MissionEventItem);
					missionEventItem.missionDataIndex = -1;
					i++;
				}
				ConstInstance.missionEventData = MissionData.getMissionEvent(ConstInstance.missionEventData, 15);
				ConstInstance.missionEventData[0].number = 1000;
				ConstInstance.missionEventData[1].number = 1000;
				ConstInstance.missionEventData[2].number = 1000;
				ConstInstance.missionEventData = MissionData.checkMissionEventCompleted(ConstInstance.missionEventData, ConstInstance.missionEventAct);
				setShowPage(true);
			}
			if (global::UnityEngine.GUI.Button(new Rect(posX, posY += stepY, width, height), "30星數取得任務"))
			{
				ConstInstance.missionEventAward(0);
				ConstInstance.missionEventAward(1);
				ConstInstance.missionEventAward(2);
				i = 0;
				while (i < missionEventItemObject.Length)
				{
					missionEventItem = (missionEventItemObject[i].GetComponent(typeof(MissionEventItem)) as MissionEventItem);
					missionEventItem.missionDataIndex = -1;
					i++;
				}
				ConstInstance.missionEventData = MissionData.getMissionEvent(ConstInstance.missionEventData, 30);
				ConstInstance.missionEventData[0].number = 1000;
				ConstInstance.missionEventData[1].number = 1000;
				ConstInstance.missionEventData[2].number = 1000;
				ConstInstance.missionEventData = MissionData.checkMissionEventCompleted(ConstInstance.missionEventData, ConstInstance.missionEventAct);
				setShowPage(true);
			}
			if (global::UnityEngine.GUI.Button(new Rect(posX, posY += stepY, width, height), "48星數取得任務"))
			{
				ConstInstance.missionEventAward(0);
				ConstInstance.missionEventAward(1);
				ConstInstance.missionEventAward(2);
				i = 0;
				while (i < missionEventItemObject.Length)
				{
					missionEventItem = (missionEventItemObject[i].GetComponent(typeof(MissionEventItem)) as MissionEventItem);
					missionEventItem.missionDataIndex = -1;
					i++;
				}
				ConstInstance.missionEventData = MissionData.getMissionEvent(ConstInstance.missionEventData, 48);
				ConstInstance.missionEventData[0].number = 1000;
				ConstInstance.missionEventData[1].number = 1000;
				ConstInstance.missionEventData[2].number = 1000;
				ConstInstance.missionEventData = MissionData.checkMissionEventCompleted(ConstInstance.missionEventData, ConstInstance.missionEventAct);
				setShowPage(true);
			}
			if (global::UnityEngine.GUI.Button(new Rect(posX, posY += stepY, width, height), "64星數取得任務"))
			{
				ConstInstance.missionEventAward(0);
				ConstInstance.missionEventAward(1);
				ConstInstance.missionEventAward(2);
				i = 0;
				while (i < missionEventItemObject.Length)
				{
					missionEventItem = (missionEventItemObject[i].GetComponent(typeof(MissionEventItem)) as MissionEventItem);
					missionEventItem.missionDataIndex = -1;
					i++;
				}
				ConstInstance.missionEventData = MissionData.getMissionEvent(ConstInstance.missionEventData, 64);
				ConstInstance.missionEventData[0].number = 1000;
				ConstInstance.missionEventData[1].number = 1000;
				ConstInstance.missionEventData[2].number = 1000;
				ConstInstance.missionEventData = MissionData.checkMissionEventCompleted(ConstInstance.missionEventData, ConstInstance.missionEventAct);
				setShowPage(true);
			}
			if (global::UnityEngine.GUI.Button(new Rect(posX, posY += stepY, width, height), "84星數取得任務"))
			{
				ConstInstance.missionEventAward(0);
				ConstInstance.missionEventAward(1);
				ConstInstance.missionEventAward(2);
				i = 0;
				while (i < missionEventItemObject.Length)
				{
					missionEventItem = (missionEventItemObject[i].GetComponent(typeof(MissionEventItem)) as MissionEventItem);
					missionEventItem.missionDataIndex = -1;
					i++;
				}
				ConstInstance.missionEventData = MissionData.getMissionEvent(ConstInstance.missionEventData, 84);
				ConstInstance.missionEventData[0].number = 1000;
				ConstInstance.missionEventData[1].number = 1000;
				ConstInstance.missionEventData[2].number = 1000;
				ConstInstance.missionEventData = MissionData.checkMissionEventCompleted(ConstInstance.missionEventData, ConstInstance.missionEventAct);
				setShowPage(true);
			}
			if (global::UnityEngine.GUI.Button(new Rect(posX, posY += stepY, width, height), "104星數取得任務"))
			{
				ConstInstance.missionEventAward(0);
				ConstInstance.missionEventAward(1);
				ConstInstance.missionEventAward(2);
				i = 0;
				while (i < missionEventItemObject.Length)
				{
					missionEventItem = (missionEventItemObject[i].GetComponent(typeof(MissionEventItem)) as MissionEventItem);
					missionEventItem.missionDataIndex = -1;
					i++;
				}
				ConstInstance.missionEventData = MissionData.getMissionEvent(ConstInstance.missionEventData, 104);
				ConstInstance.missionEventData[0].number = 1000;
				ConstInstance.missionEventData[1].number = 1000;
				ConstInstance.missionEventData[2].number = 1000;
				ConstInstance.missionEventData = MissionData.checkMissionEventCompleted(ConstInstance.missionEventData, ConstInstance.missionEventAct);
				setShowPage(true);
			}
		}
	}
}
