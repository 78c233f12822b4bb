using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// The game's build flags, its state and its save hub. One object holds it in every scene and lives
/// across scene loads; the state is static, read once from the PlayerPrefs store at start and written
/// back through storeData / writeFile.
/// </summary>
[Serializable]
public class ConstInstance : MonoBehaviour
{
	//====================
	//  Build flags: one Google Play build, en_US.
	public const OperatorChannel operatorChannel = OperatorChannel.AndroidMarket;
	public const Local buildLocal = Local.en_US;
	public const string bundleVersion = "1.0.0";
	public const int bundleVersionCode = 1;
	public const bool isForSurvey = false;
	public const string forSurveyText = "";

	public const bool useAndroidIAB = true;
	public const bool useAmazonIAP = false;
	public const bool useTStoreIAP = false;
	public const bool useLGIAP = false;
	public const bool useKTIAP = false;
	public const bool useVELNENO_IAP = false;
	public const bool useVELNENO_CMIAP = false;
	public const bool useVELNENO_MMIAP = false;
	public const bool useVELNENO_CTIAP = false;
	public const bool useVELNENO_CUIAP = false;
	public const bool useVELNENO_UnionIAP = false;
	public const bool VELNENO_BaiDu_Channel = false;
	public const string AppID_TStore = "";
	public const string AppID_LG = "";
	public const string AppID_KT = "";

	public const bool useGPGS = true;
	public const bool useCloudSave = true;
	public const bool useFlurry = false;
	public const bool useParse = true;
	public const bool useIAPStore = true;

	public const bool useAdMob = true;
	public const bool useAdwo = false;
	public const bool useUmeng = false;
	public const bool useFenriRelOfferBanner = false;
	public const bool useFenriRelOfferWall = false;
	public const bool usePaladinJinOfferBanner = false;
	public const bool usePaladinJinOfferWall = false;
	public const bool useYijifenOfferWall = false;
	public const bool useTNKOfferWall = false;
	public const bool useTapJoy = false;
	public const bool useAwardOfferWall = false;
	public const bool showUnityAds = false;
	public const string UnityAdsID = "";
	public const bool showIAPCost = false;
	public const bool showAdMobDebug = false;
	public const bool showFPS = false;
	public const bool DebugMode = false;
	/// <summary>Cleared by a Remove-Ads purchase or restore.</summary>
	public static bool isBetaVersion = false;

	/// <summary>Indexed by URL_TYPE.</summary>
	public static string[] webURL = new string[] {
		"https://example.com/social",
		"https://example.com/news",
		"mailto:support@example.com",
		"https://example.com/games",
		"https://example.com/games",
		"https://example.com/games",
		"https://example.com/games",
	};

	//====================
	//  The one object that lives across scenes.
	public static ConstInstance instance;
	public LevelLoadFade levelLoadFade;
	public AudioSource[] soundList = new AudioSource[0];
	/// <summary>The scene the last FadeAndLoadLevel left.</summary>
	public static string beforeSceneName = "";

	//====================
	//  Settings
	public static int[] GameSettings = defaultGameSettings();
	public static bool cloudSaveChecked = false;
	public static bool isCloudSave = false;

	//====================
	//  Saved state. readFile gives every member its stored value or its default.
	public static int recordVersion = 1;
	public static PlayerInfo playerInfo;
	public static GameControlBase gameControl;
	/// <summary>[GunShopTabType][store index][column], one entry per LevelData.ItemFullData row.</summary>
	public static int[][][] StoreItemData;
	/// <summary>[mode][main]: 1 = open.</summary>
	public static int[][] MainLevelData;
	/// <summary>[mode][main][sub]: {1 = open, stars, best score}.</summary>
	public static int[][][][] SubLevelData;
	/// <summary>Three ints an achievement id: {1 = target reached, player value, 1 = award received}.</summary>
	public static int[] Achievements;
	/// <summary>Indexed by the IAPData item index, 1 = bought.</summary>
	public static int[] itemStatus;
	public static int purchaseProductData;
	public static int currentPassingCount;
	public static int hasRatingBonus;
	public static bool isNoRating;
	/// <summary>The day count of the daily gift, 1-based.</summary>
	public static int dailyGiftCount;
	/// <summary>Free coin rewards left to collect.</summary>
	public static int getFreeCoinCount;
	/// <summary>[0] per-kind states, [1] per kind {used, found} (kind * 2 + 1 = found).</summary>
	public static int[][] SafeHouseItems;
	public static MissionEvent[] missionEventData;
	/// <summary>Actions done since the last mission check, by MissionData.MISSION_EVENT_*.</summary>
	public static int[] missionEventAct;
	/// <summary>The teaching level played (a row of GameTrialHandler.TrialPacks).</summary>
	public static int teachingSubLevel;
	/// <summary>0 until the teaching is done.</summary>
	public static int hasTeaching;
	public static int hasEquipTrial;
	/// <summary>The trial pack bought (0 = none, the default equipment).</summary>
	public static int hasTrialPacks;
	// The lent pack's items that were already the player's: neither lent nor taken back.
	static bool[] trialOwned = new bool[4];

	// Day number of the last daily gift counted, the gift waiting to be taken, the new-gun flags and
	// the leaderboard totals.
	static int dailyGiftDay;
	static bool dailyGiftPending;
	static int[][] gunRemindData;
	static int[] leaderBoardScore;

	//====================
	//  Not saved: the session's selection and screen hand-over.
	public static int mainLevelSelectIndex = 0;
	public static int subLevelSelectIndex = 0;
	public static bool openStorefromGame = false;
	public static bool openUpgradingPage = false;
	public static int GunShopUpgradeTabIndex = 0;
	public static bool openTrainingfromStore = false;
	public static int GunShopTryTabIndex = 0;
	/// <summary>The primary and secondary store index played in the training level.</summary>
	public static int[] GunShopTryItemIndex = new int[2];
	public static bool useSecondaryWeapon = false;
	public static bool initIAPItemPrice = false;
	public static int iapDefaultIdx = 0;
	public static bool hasCheckArchievements = false;

	static ConstInstance()
	{
		readFile();
	}

	void Awake()
	{
		if (instance && instance != this)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		if (!levelLoadFade) levelLoadFade = GetComponent<LevelLoadFade>();
		DontDestroyOnLoad(gameObject);
	}

	static int[] defaultGameSettings()
	{
		int[] settings = new int[Enum.GetValues(typeof(GameSetting)).Length];
		settings[(int)GameSetting.TouchSensitivity] = 5;
		settings[(int)GameSetting.SoundVolume] = 10;
		settings[(int)GameSetting.MusicVolume] = 10;
		settings[(int)GameSetting.RelativeSensitivity] = 5;
		settings[(int)GameSetting.RelativeAccuracyLevel] = 5;
		return settings;
	}

	public static void PlaySound(int idx)
	{
		if (!instance || idx < 0 || idx >= instance.soundList.Length || !instance.soundList[idx]) return;
		instance.soundList[idx].volume = GameSettings[(int)GameSetting.SoundVolume] / 10f;
		instance.soundList[idx].Play();
	}

	public static Effect_Level getEffectLevel()
	{
		return (Effect_Level)GameSettings[(int)GameSetting.EffectLevel];
	}

	//====================
	//  Player, money and equipment
	public static PlayerInfo getPlayerInfo()
	{
		return playerInfo;
	}

	public static int getPlayerCash()
	{
		return playerInfo.cash;
	}

	public static int getPlayerCoin()
	{
		return playerInfo.coin;
	}

	/// <summary>Adds the amount; a negative amount spends.</summary>
	public static void updatePlayerCash(int cash)
	{
		playerInfo.updatePlayerCash(cash);
	}

	public static void updatePlayerCoin(int coin)
	{
		playerInfo.updatePlayerCoin(coin);
	}

	/// <summary>Adds the amount, as updatePlayerCash.</summary>
	public static void setPlayerCash(int cash)
	{
		updatePlayerCash(cash);
	}

	public static bool updateEquipmentInfo()
	{
		return playerInfo.updateEquipmentInfo();
	}

	/// <summary>The store index in a slot; the training level plays the guns GunShopTryItemIndex names.</summary>
	public static int getEquipmentIndex(int slot)
	{
		if (mainLevelSelectIndex == 0 && slot < GunShopTryItemIndex.Length)
			return GunShopTryItemIndex[slot];
		return playerInfo.EquipmentIndex[slot];
	}

	/// <summary>The LevelData.ItemFullData row of the item in a slot, -1 for an empty slot.</summary>
	public static int getLevelDataEquipmentID(int slot)
	{
		int idx = getEquipmentIndex(slot);
		return idx < 0 ? -1 : StoreItemData[slot][idx][STORE_EID];
	}

	//  StoreItemData columns: eid, ItemStatus, stored ammo, then the upgrades. Damage, reload and
	//  load hold a level; the modules hold a state: 0 none, 1 owned but off (scope), 2 fitted.
	const int STORE_EID = 0, STORE_STATUS = 1, STORE_AMMO = 2, STORE_DAMAGE = 3, STORE_MAGAZINE = 4, STORE_RECOIL = 5,
		STORE_RELOAD = 6, STORE_LOAD = 7, STORE_SINPER = 8, STORE_GRENADE = 9, STORE_COLUMNS = 10;

	static int[][][] defaultStoreItemData(int[] equipment)
	{
		int[][][] data = new int[LevelData.ItemFullData.Length][][];
		for (int tab = 0; tab < data.Length; tab++)
		{
			data[tab] = new int[LevelData.ItemFullData[tab].Length][];
			for (int idx = 0; idx < data[tab].Length; idx++)
			{
				data[tab][idx] = new int[STORE_COLUMNS];
				data[tab][idx][STORE_EID] = idx;
				if (idx == equipment[tab])
				{
					data[tab][idx][STORE_STATUS] = (int)ItemStatus.Equip;
					if (tab < (int)GunShopTabType.CHARACTER) data[tab][idx][STORE_AMMO] = itemValue(tab, idx, LevelData.ITEM_SUBITEM_BONUS);
				}
			}
		}
		return data;
	}

	static int itemValue(int tab, int eid, int column)
	{
		return UnityBuiltins.parseInt(LevelData.ItemFullData[tab][eid][column]);
	}

	static int moduleLevel(int state)
	{
		return state != 0 ? 1 : 0;
	}

	public static int getStoreItemDataDamage(int slot, int idx) { return StoreItemData[slot][idx][STORE_DAMAGE]; }
	public static int getStoreItemDataReload(int slot, int idx) { return StoreItemData[slot][idx][STORE_RELOAD]; }
	public static int getStoreItemDataLoad(int slot, int idx) { return StoreItemData[slot][idx][STORE_LOAD]; }
	public static int getStoreItemDataMagazineCount(int slot, int idx) { return moduleLevel(StoreItemData[slot][idx][STORE_MAGAZINE]); }
	public static int getStoreItemDataRecoil(int slot, int idx) { return moduleLevel(StoreItemData[slot][idx][STORE_RECOIL]); }
	public static int getStoreItemDataSinper(int slot, int idx) { return moduleLevel(StoreItemData[slot][idx][STORE_SINPER]); }
	public static int getStoreItemDataGrenade(int slot, int idx) { return moduleLevel(StoreItemData[slot][idx][STORE_GRENADE]); }
	public static int getStoreItemDataMagazineCountState(int slot, int idx) { return StoreItemData[slot][idx][STORE_MAGAZINE]; }
	public static int getStoreItemDataRecoilState(int slot, int idx) { return StoreItemData[slot][idx][STORE_RECOIL]; }
	public static int getStoreItemDataSinperState(int slot, int idx) { return StoreItemData[slot][idx][STORE_SINPER]; }
	public static int getStoreItemDataGrenadeState(int slot, int idx) { return StoreItemData[slot][idx][STORE_GRENADE]; }
	public static void setStoreItemDataDamage(int slot, int idx, int value) { StoreItemData[slot][idx][STORE_DAMAGE] = value; }
	public static void setStoreItemDataReload(int slot, int idx, int value) { StoreItemData[slot][idx][STORE_RELOAD] = value; }
	public static void setStoreItemDataLoad(int slot, int idx, int value) { StoreItemData[slot][idx][STORE_LOAD] = value; }
	public static void setStoreItemDataMagazineCount(int slot, int idx, int state) { StoreItemData[slot][idx][STORE_MAGAZINE] = state; }
	public static void setStoreItemDataRecoil(int slot, int idx, int state) { StoreItemData[slot][idx][STORE_RECOIL] = state; }
	public static void setStoreItemDataSinper(int slot, int idx, int state) { StoreItemData[slot][idx][STORE_SINPER] = state; }
	public static void setStoreItemDataGrenade(int slot, int idx, int state) { StoreItemData[slot][idx][STORE_GRENADE] = state; }

	/// <summary>Every upgrade the item offers to its top: damage to its last level, the rest fitted.</summary>
	public static void upgradeItemtoMax(int slot, int idx)
	{
		int eid = StoreItemData[slot][idx][STORE_EID];
		int damage = 0;
		while (damage < 3 && LevelData.getWeaponDataDamage(slot, eid, damage + 1) != -1) damage++;
		setStoreItemDataDamage(slot, idx, damage);
		if (LevelData.getWeaponDataMagazineCount(slot, eid, 1) != -1) setStoreItemDataMagazineCount(slot, idx, 2);
		if (LevelData.getWeaponDataRecoil(slot, eid, 1) != -1) setStoreItemDataRecoil(slot, idx, 2);
		if (LevelData.getWeaponDataReload(slot, eid, 1) != -1) setStoreItemDataReload(slot, idx, 1);
		if (LevelData.getWeaponDataLoad(slot, eid, 1) != -1) setStoreItemDataLoad(slot, idx, 1);
		if (LevelData.getWeaponDataSinper(slot, eid) == 0) setStoreItemDataSinper(slot, idx, 2);
		if (LevelData.getWeaponDataGrenade(slot, eid) > 0) setStoreItemDataGrenade(slot, idx, 2);
	}

	/// <summary>With free ammo bought, every owned weapon and grenade is full.</summary>
	public static void updateFreeAmmo()
	{
		for (int slot = 0; slot < 3; slot++)
			for (int idx = 0; idx < StoreItemData[slot].Length; idx++)
				if (StoreItemData[slot][idx][STORE_STATUS] != (int)ItemStatus.Buy)
					updateFreeAmmo(slot, idx);
	}

	public static void updateFreeAmmo(int slot, int idx)
	{
		if (slot < 2 ? playerInfo.freeBullet : playerInfo.freeGrenade)
			StoreItemData[slot][idx][STORE_AMMO] = itemValue(slot, StoreItemData[slot][idx][STORE_EID], LevelData.ITEM_SUBITEM_LIMIT);
	}

	/// <summary>The VIP pack: in every tab, the item with the highest coin price becomes owned.</summary>
	public static void getVIPItems()
	{
		for (int tab = 0; tab < StoreItemData.Length; tab++)
		{
			int best = -1;
			for (int idx = 0; idx < StoreItemData[tab].Length; idx++)
				if (coinPrice(tab, idx) > 0 && (best == -1 || coinPrice(tab, idx) > coinPrice(tab, best))) best = idx;
			if (best == -1 || StoreItemData[tab][best][STORE_STATUS] != (int)ItemStatus.Buy) continue;
			StoreItemData[tab][best][STORE_STATUS] = (int)ItemStatus.Own;
			if (tab < 2) StoreItemData[tab][best][STORE_AMMO] = itemValue(tab, StoreItemData[tab][best][STORE_EID], LevelData.ITEM_SUBITEM_BONUS);
		}
		storeData(StoreDataType.Equipments, true);
	}

	static int coinPrice(int tab, int idx)
	{
		return itemValue(tab, StoreItemData[tab][idx][STORE_EID], LevelData.ITEM_ITEM_COIN);
	}

	/// <summary>Whether the player can pay for an item not yet bought, in cash or in coins.</summary>
	static bool canBuy(int tab, int idx)
	{
		int eid = StoreItemData[tab][idx][STORE_EID];
		int cash = itemValue(tab, eid, LevelData.ITEM_ITEM_COST), coin = itemValue(tab, eid, LevelData.ITEM_ITEM_COIN);
		if (StoreItemData[tab][idx][STORE_STATUS] != (int)ItemStatus.Buy) return false;
		return cash > 0 ? playerInfo.cash >= cash : coin > 0 && playerInfo.coin >= coin;
	}

	/// <summary>Marks every item the player can now buy as new.</summary>
	public static void setAllNewGunRemindData()
	{
		for (int tab = 0; tab < gunRemindData.Length; tab++)
			for (int idx = 0; idx < gunRemindData[tab].Length; idx++)
				if (canBuy(tab, idx)) gunRemindData[tab][idx] = 1;
	}

	/// <summary>[tab] true while the tab holds a new item that is still not bought.</summary>
	public static bool[] getGunRemindState()
	{
		bool[] remind = new bool[gunRemindData.Length];
		for (int tab = 0; tab < remind.Length; tab++)
			for (int idx = 0; idx < gunRemindData[tab].Length; idx++)
				if (gunRemindData[tab][idx] == 1 && StoreItemData[tab][idx][STORE_STATUS] == (int)ItemStatus.Buy) remind[tab] = true;
		return remind;
	}

	/// <summary>True when an equipped weapon that takes ammo refills has less than its limit.</summary>
	public static bool checkBuyBulletRemind()
	{
		for (int slot = 0; slot < (int)GunShopTabType.CHARACTER; slot++)
		{
			int idx = playerInfo.EquipmentIndex[slot];
			if (idx < 0) continue;
			int eid = StoreItemData[slot][idx][STORE_EID];
			if (LevelData.isPistolWeapon(slot, eid) || itemValue(slot, eid, LevelData.ITEM_SUBITEM_COST) == 0) continue;
			if (StoreItemData[slot][idx][STORE_AMMO] < itemValue(slot, eid, LevelData.ITEM_SUBITEM_LIMIT)) return true;
		}
		return false;
	}

	//====================
	//  Levels and progress. Only mode 0, the campaign, has levels the screens open.
	const int LEVEL_OPEN = 0, LEVEL_STARS = 1, LEVEL_SCORE = 2;

	public static int[][][] CampaignLevelData
	{
		get { return SubLevelData[0]; }
	}

	public static GameMode gameMode
	{
		get { return (GameMode)LevelData.getLevelData(mainLevelSelectIndex, subLevelSelectIndex)[(int)LEVEL_DATA_COL.LEVEL_GAME_MODE]; }
	}

	public static bool dynamicMode
	{
		get { return LevelData.getLevelData(mainLevelSelectIndex, subLevelSelectIndex)[(int)LEVEL_DATA_COL.LEVEL_IS_DYNAMIC] == 1; }
	}

	public static bool getIsTrainigMiniGameMode()
	{
		return gameMode >= GameMode.FixTarget && gameMode <= GameMode.Bottle;
	}

	public static Vector2 getCurrentLevel()
	{
		return new Vector2(mainLevelSelectIndex, subLevelSelectIndex);
	}

	public static void setLevelIndex(Vector2 index)
	{
		mainLevelSelectIndex = (int)index.x;
		subLevelSelectIndex = (int)index.y;
	}

	/// <summary>The open level after the current one, or Vector2.zero.</summary>
	public static Vector2 getNextLevel()
	{
		int main = mainLevelSelectIndex, sub = subLevelSelectIndex + 1;
		if (sub >= SubLevelData[0][main].Length)
		{
			main++;
			sub = 0;
		}
		if (main >= SubLevelData[0].Length || MainLevelData[0][main] != 1 || SubLevelData[0][main][sub][LEVEL_OPEN] != 1)
			return Vector2.zero;
		return new Vector2(main, sub);
	}

	/// <summary>The stars the score earns (0..3); the level keeps its best.</summary>
	public static int updateEvaluateLevel(int totalScore)
	{
		int[] need = LevelData.EvaluateScore[mainLevelSelectIndex][subLevelSelectIndex];
		int stars = 0;
		while (stars < 3 && totalScore >= need[stars]) stars++;
		int[] level = SubLevelData[0][mainLevelSelectIndex][subLevelSelectIndex];
		level[LEVEL_STARS] = Mathf.Max(level[LEVEL_STARS], stars);
		return stars;
	}

	public static int updateBestScore(int score)
	{
		int[] level = SubLevelData[0][mainLevelSelectIndex][subLevelSelectIndex];
		level[LEVEL_SCORE] = Mathf.Max(level[LEVEL_SCORE], score);
		return level[LEVEL_SCORE];
	}

	/// <summary>Cash paid per star in the current level.</summary>
	public static int getEvaluateCoefficient()
	{
		return LevelData.EvaluateScore[mainLevelSelectIndex][subLevelSelectIndex][3];
	}

	/// <summary>
	/// After a passed level: the next sub-level opens, and so does each main level whose stars are
	/// reached. [0..2] the main level opened per mode or -1, [3] 1 when anything opened.
	/// </summary>
	public static int[] updateLevelProgress()
	{
		int[] result = new int[] { -1, -1, -1, 0 };
		int[][] subs = SubLevelData[0][mainLevelSelectIndex];
		int next = subLevelSelectIndex + 1;
		if (next < subs.Length && subs[next][LEVEL_OPEN] == 0)
		{
			UnlockSubStage(0, mainLevelSelectIndex, next);
			result[3] = 1;
		}
		int main = openMainLevels();
		if (main != -1)
		{
			result[0] = main;
			result[3] = 1;
		}
		return result;
	}

	/// <summary>Opens, in order, the campaign main levels whose stars are reached; the last opened or -1.</summary>
	static int openMainLevels()
	{
		int opened = -1, stars = getAllStageStar();
		for (int main = 0; main < MainLevelData[0].Length; main++)
		{
			if (MainLevelData[0][main] != 0) continue;
			if (stars < LevelData.CampaignUnlockStars[main] || !VersionLevelCheck(main)) break;
			UnlockSubStage(0, main, 0);
			opened = main;
		}
		return opened;
	}

	public static void UnlockSubStage(int mode, int main, int sub)
	{
		MainLevelData[mode][main] = 1;
		SubLevelData[mode][main][sub][LEVEL_OPEN] = 1;
	}

	public static void UnlockAllStage()
	{
		for (int mode = 0; mode < SubLevelData.Length; mode++)
			for (int main = 0; main < SubLevelData[mode].Length; main++)
				for (int sub = 0; sub < SubLevelData[mode][main].Length; sub++)
					UnlockSubStage(mode, main, sub);
		storeData(StoreDataType.StageStatus, true);
		storeData(StoreDataType.LevleStatus, true);
	}

	/// <summary>True when every campaign level is open.</summary>
	public static bool GetIsPassAllStages()
	{
		for (int main = 0; main < SubLevelData[0].Length; main++)
			if (VersionLevelCheck(main))
				foreach (int[] level in SubLevelData[0][main])
					if (MainLevelData[0][main] != 1 || level[LEVEL_OPEN] != 1) return false;
		return true;
	}

	/// <summary>Whether this build holds the main level.</summary>
	public static bool VersionLevelCheck(int main)
	{
		return main >= 0 && main < LevelData.EvaluateScore.Length;
	}

	/// <summary>The stars of every campaign stage (main levels 1 and up).</summary>
	public static int getAllStageStar()
	{
		int stars = 0;
		for (int main = 1; main < SubLevelData[0].Length; main++)
			foreach (int[] level in SubLevelData[0][main])
				stars += level[LEVEL_STARS];
		return stars;
	}

	/// <summary>The first main level not open, or -1.</summary>
	public static int getCurrentLockStage()
	{
		return System.Array.IndexOf(MainLevelData[0], 0);
	}

	//====================
	//  Teaching: the guided first levels 1-1 to 1-3 of a new player, until hasTeaching is set.
	public static bool isTeaching()
	{
		return hasTeaching == 0;
	}

	/// <summary>One teaching level is done: the next one, or the end of the teaching after the third.</summary>
	public static void updateTeach()
	{
		if (teachingSubLevel < 2)
			teachingSubLevel++;
		else
			hasTeaching = 1;
		storeData(StoreDataType.Teaching, true);
	}

	/// <summary>
	/// Lends the pack of teaching levels 1 and 2 (GameTrialHandler.TrialPacks[teachingSubLevel]): its items
	/// not yet the player's are equipped, the items they replace kept, until the trial offer after the level.
	/// </summary>
	public static void lendTrialPack()
	{
		if (teachingSubLevel == 0 || hasEquipTrial == 1) return;
		int[] trial = GameTrialHandler.TrialPacks[teachingSubLevel];
		for (int slot = 0; slot < trial.Length; slot++)
		{
			int equipped = playerInfo.EquipmentIndex[slot];
			trialOwned[slot] = StoreItemData[slot][trial[slot]][STORE_STATUS] != (int)ItemStatus.Buy;
			if (trialOwned[slot]) continue;
			if (equipped >= 0) StoreItemData[slot][equipped][STORE_STATUS] = (int)ItemStatus.Own;
			StoreItemData[slot][trial[slot]][STORE_STATUS] = (int)ItemStatus.Equip;
			// A lent gun comes with the ammo a bought one has (GunShopMainInfo.setItemStatus).
			if (slot < 2) StoreItemData[slot][trial[slot]][STORE_AMMO] = itemValue(slot, StoreItemData[slot][trial[slot]][STORE_EID], LevelData.ITEM_SUBITEM_BONUS);
			playerInfo.EquipmentIndex[slot] = trial[slot];
		}
		hasEquipTrial = 1;
		writeFile(true);
	}

	/// <summary>
	/// Takes back the trial gear: in each slot {primary, secondary, equipment, character} where it
	/// differs from the owned pack and was lent, the trial item goes back to Buy and the owned item is equipped.
	/// </summary>
	public static void setDefaultEquipment(int[] trial, int[] owned)
	{
		for (int slot = 0; slot < trial.Length; slot++)
		{
			if (trial[slot] == owned[slot] || trialOwned[slot]) continue;
			if (trial[slot] >= 0) StoreItemData[slot][trial[slot]][STORE_STATUS] = (int)ItemStatus.Buy;
			if (owned[slot] >= 0) StoreItemData[slot][owned[slot]][STORE_STATUS] = (int)ItemStatus.Equip;
			playerInfo.EquipmentIndex[slot] = owned[slot];
		}
		storeData(StoreDataType.Equipments, true);
		storeData(StoreDataType.PlayerInfo, true);
	}

	//====================
	//  Achievements: a row of LevelData.achievementString is one achievement in three tiers, id =
	//  row * 3 + tier. Every tier of a row holds the row's player value.
	static int firstTier(int row)
	{
		return row * 3;
	}

	/// <summary>The first tier of the row whose award is not received (the last tier once all are).</summary>
	public static int getAchieveimentID(int row)
	{
		int id = firstTier(row);
		while (id % 3 < 2 && isAchieveimentReceived(id)) id++;
		return id;
	}

	public static int getAchieveimentPlayerValue(int row)
	{
		return Achievements[getAchieveimentID(row) * 3 + 1];
	}

	public static bool isAchieveimentReceived(int id)
	{
		return Achievements[id * 3 + 2] == 1;
	}

	public static void setAchieveimentReceived(int id)
	{
		Achievements[id * 3 + 2] = 1;
	}

	static void setAchieveimentValue(int row, int value)
	{
		for (int id = firstTier(row); id < firstTier(row) + 3; id++)
		{
			Achievements[id * 3 + 1] = value;
			if (value >= LevelData.getAchieveimentTargetValue(id)) Achievements[id * 3] = 1;
		}
	}

	static int ownedItems(int tab)
	{
		return StoreItemData[tab].Count(item => item[STORE_STATUS] != (int)ItemStatus.Buy);
	}

	/// <summary>After a match: the kills of each equipped weapon count for its kind's achievement.</summary>
	public static void checkArchievements()
	{
		for (int slot = 0; slot < (int)GunShopTabType.CHARACTER; slot++)
		{
			int eid = getLevelDataEquipmentID(slot);
			if (eid < 0) continue;
			int row = LevelData.Weapon_ID_TO_Archievement_Master_ID[slot][eid] / 3;
			setAchieveimentValue(row, Achievements[firstTier(row) * 3 + 1] + playerInfo.weaponKills[slot]);
		}
		checkSpecialArchievements();
	}

	/// <summary>The achievements of what the player owns: characters and guns.</summary>
	public static void checkSpecialArchievements()
	{
		setAchieveimentValue(LevelData.Archievement_ID_Character_5 / 3, ownedItems((int)GunShopTabType.CHARACTER));
		setAchieveimentValue(LevelData.Archievement_ID_Weapon_10 / 3, ownedItems((int)GunShopTabType.PRIMARYGUN) + ownedItems((int)GunShopTabType.SECONDARYGUN));
	}

	/// <summary>Brings every achievement up to date (once a session, before the achievements list).</summary>
	public static void checkAllArchievements()
	{
		checkSpecialArchievements();
		for (int row = 0; row < Achievements.Length / 9; row++)
			setAchieveimentValue(row, Achievements[firstTier(row) * 3 + 1]);
	}

	/// <summary>
	/// Adds a match to the leaderboard totals; args[0] is the play time in seconds. The totals are
	/// saved with the achievements.
	/// </summary>
	public static void updateLeaderBoards(int[] args)
	{
		leaderBoardScore[LevelData.LeaderBoard_ID_Total_Play_Time] += args[0];
	}

	/// <summary>A flashed-kill combo still running at the end of a match counts for the best.</summary>
	public static void refreshFlashedComboKill()
	{
		playerInfo.bestFlashedKillCombo = Mathf.Max(playerInfo.bestFlashedKillCombo, playerInfo.currentFlashedKillCombo);
		playerInfo.currentFlashedKillCombo = 0;
	}

	//====================
	//  Daily gift (by the machine's date), free coins, missions.
	static int today()
	{
		return (int)(DateTime.Now.Date.Ticks / TimeSpan.TicksPerDay);
	}

	/// <summary>A gift waits to be taken.</summary>
	public static bool getDailyGift()
	{
		return dailyGiftPending;
	}

	/// <summary>True on the first match result of a new day.</summary>
	public static bool checkGetDailyGift()
	{
		return dailyGiftDay != today();
	}

	/// <summary>Counts the new day and puts its gift out.</summary>
	public static void resumeDailyGiftCount()
	{
		dailyGiftDay = today();
		dailyGiftCount++;
		dailyGiftPending = true;
		storeData(StoreDataType.DailyGift, true);
	}

	public static void receivedDailyGift()
	{
		dailyGiftPending = false;
		storeData(StoreDataType.DailyGift, true);
	}

	/// <summary>Refills the free coin rewards to count.</summary>
	public static void resumeFreeCoinCount(int count)
	{
		getFreeCoinCount = Mathf.Max(getFreeCoinCount, count);
	}

	public static void missionEventAward(int idx)
	{
		missionEventData[idx].award();
	}

	public static bool missionEventCheckAward()
	{
		return missionEventData.Any(e => e.checkAward());
	}

	/// <summary>Records a restore's result: 1 when the restore found purchases.</summary>
	public static void saveRestoreResult(int result)
	{
		purchaseProductData = result;
		storeData(StoreDataType.Product, true);
		writeFile();
	}

	//====================
	//  Saving: each section is one string in the store, written to the file by writeFile. Nested
	//  arrays join their rows with ';', then '|', then '/'.
	static string sectionKey(StoreDataType section)
	{
		return "StoreData_" + section;
	}

	static int flag(bool value)
	{
		return value ? 1 : 0;
	}

	static string join(int[] values)
	{
		return string.Join(",", values.Select(v => v.ToString(CultureInfo.InvariantCulture)));
	}

	static string join(int[][] rows)
	{
		return string.Join(";", rows.Select(r => join(r)));
	}

	static string join(int[][][] tables)
	{
		return string.Join("|", tables.Select(t => join(t)));
	}

	static string join(int[][][][] modes)
	{
		return string.Join("/", modes.Select(m => join(m)));
	}

	static int[] split(string text, int[] defaults)
	{
		int[] values = (int[])defaults.Clone();
		string[] parts = string.IsNullOrEmpty(text) ? new string[0] : text.Split(',');
		for (int i = 0; i < parts.Length && i < values.Length; i++)
			int.TryParse(parts[i], NumberStyles.Integer, CultureInfo.InvariantCulture, out values[i]);
		return values;
	}

	/// <summary>Puts the stored rows over the defaults; rows or values not stored keep their default.</summary>
	static void split(string text, int[][] rows)
	{
		string[] parts = text.Split(';');
		for (int i = 0; i < parts.Length && i < rows.Length; i++)
			rows[i] = split(parts[i], rows[i]);
	}

	static void split(string text, int[][][] tables)
	{
		string[] parts = text.Split('|');
		for (int i = 0; i < parts.Length && i < tables.Length; i++)
			split(parts[i], tables[i]);
	}

	static void split(string text, int[][][][] modes)
	{
		string[] parts = text.Split('/');
		for (int i = 0; i < parts.Length && i < modes.Length; i++)
			split(parts[i], modes[i]);
	}

	static string stored(StoreDataType section)
	{
		return PlayerPrefs.GetString(sectionKey(section));
	}

	public static void storeData(StoreDataType section, bool isUpdate)
	{
		string text = null;
		switch (section)
		{
			case StoreDataType.DataHeader:
				text = join(new int[] { recordVersion });
				break;
			case StoreDataType.StageStatus:
				text = join(MainLevelData);
				break;
			case StoreDataType.LevleStatus:
				text = join(SubLevelData);
				break;
			case StoreDataType.GameSettings:
				text = join(GameSettings.Concat(new[] { flag(cloudSaveChecked), flag(isCloudSave) }).ToArray());
				break;
			case StoreDataType.PlayerInfo:
				PlayerInfo p = playerInfo;
				text = join(new int[] { p.cash, p.coin }.Concat(p.EquipmentIndex)
					.Concat(new int[] { p.showHelpCnt, flag(p.freeBullet), flag(p.freeGrenade), flag(p.vipPack), flag(p.unlockAllStages) }).ToArray());
				break;
			case StoreDataType.Equipments:
				text = join(StoreItemData);
				break;
			case StoreDataType.Achievement:
				text = join(new int[][] { Achievements, leaderBoardScore });
				break;
			case StoreDataType.Product:
				text = join(itemStatus.Concat(new[] { purchaseProductData }).ToArray());
				break;
			case StoreDataType.Rating:
				text = join(new int[] { currentPassingCount, hasRatingBonus, flag(isNoRating) });
				break;
			case StoreDataType.GunRemind:
				text = join(gunRemindData);
				break;
			case StoreDataType.DailyGift:
				text = join(new int[] { dailyGiftCount, dailyGiftDay, flag(dailyGiftPending) });
				break;
			case StoreDataType.FreeGift:
				text = join(new int[] { getFreeCoinCount });
				break;
			case StoreDataType.SafeHouse:
				text = join(SafeHouseItems);
				break;
			case StoreDataType.MissionEvent:
				text = join(new int[][][] { missionEventData.Select(e => e.ToIntAry()).ToArray(), new int[][] { missionEventAct } });
				break;
			case StoreDataType.Teaching:
				text = join(new int[] { teachingSubLevel, hasTeaching, hasEquipTrial, hasTrialPacks });
				break;
		}
		if (text != null) PlayerPrefs.SetString(sectionKey(section), text);
	}

	public static void writeFile()
	{
		writeFile(false);
	}

	/// <summary>Writes the store to the file; with storeAll, every section is stored first.</summary>
	public static void writeFile(bool storeAll)
	{
		if (storeAll)
			foreach (StoreDataType section in Enum.GetValues(typeof(StoreDataType)))
				storeData(section, true);
		PlayerPrefs.Save();
	}

	/// <summary>Reads every section back from the store, each value with its default.</summary>
	public static void readFile()
	{
		int[] settings = split(stored(StoreDataType.GameSettings), defaultGameSettings().Concat(new[] { 0, 0 }).ToArray());
		GameSettings = settings.Take(GameSettings.Length).ToArray();
		cloudSaveChecked = settings[GameSettings.Length] == 1;
		isCloudSave = settings[GameSettings.Length + 1] == 1;

		recordVersion = split(stored(StoreDataType.DataHeader), new int[] { recordVersion })[0];

		if (playerInfo == null) playerInfo = new PlayerInfo();
		PlayerInfo p = playerInfo;
		int[] equipment = split(p.EquipmentDefaultValue, new int[4]);
		int[] info = split(stored(StoreDataType.PlayerInfo), new int[] { p.cashDefaultValue, p.coinDefaultValue }.Concat(equipment)
			.Concat(new int[] { p.showHelpCntDefaultValue, flag(p.freeBulletDefaultValue), flag(p.freeGrenadeDefaultValue), flag(p.vipPackDefaultValue), flag(p.unlockAllStagesDefaultValue) }).ToArray());
		p.cash = info[0];
		p.coin = info[1];
		p.EquipmentIndex = info.Skip(2).Take(4).ToArray();
		p.showHelpCnt = info[6];
		p.freeBullet = info[7] == 1;
		p.freeGrenade = info[8] == 1;
		p.vipPack = info[9] == 1;
		p.unlockAllStages = info[10] == 1;
		GunShopTryItemIndex = new int[] { p.EquipmentIndex[0], p.EquipmentIndex[1] };

		StoreItemData = defaultStoreItemData(equipment);
		split(stored(StoreDataType.Equipments), StoreItemData);

		int mains = LevelData.EvaluateScore.Length;
		MainLevelData = new int[3][];
		SubLevelData = new int[3][][][];
		for (int mode = 0; mode < 3; mode++)
		{
			MainLevelData[mode] = new int[mains];
			SubLevelData[mode] = LevelData.EvaluateScore.Select(subs => subs.Select(s => new int[3]).ToArray()).ToArray();
		}
		openMainLevels();
		split(stored(StoreDataType.StageStatus), MainLevelData);
		split(stored(StoreDataType.LevleStatus), SubLevelData);

		int[][] achievement = new int[][] { new int[LevelData.achievementString[0].Length * 9], new int[1] };
		split(stored(StoreDataType.Achievement), achievement);
		Achievements = achievement[0];
		leaderBoardScore = achievement[1];

		int[] product = split(stored(StoreDataType.Product), new int[13]);
		itemStatus = product.Take(12).ToArray();
		purchaseProductData = product[12];

		int[] rating = split(stored(StoreDataType.Rating), new int[] { 5, 0, 0 });
		currentPassingCount = rating[0];
		hasRatingBonus = rating[1];
		isNoRating = rating[2] == 1;

		gunRemindData = LevelData.ItemFullData.Select(tab => new int[tab.Length]).ToArray();
		split(stored(StoreDataType.GunRemind), gunRemindData);

		int[] dailyGift = split(stored(StoreDataType.DailyGift), new int[3]);
		dailyGiftCount = dailyGift[0];
		dailyGiftDay = dailyGift[1];
		dailyGiftPending = dailyGift[2] == 1;

		getFreeCoinCount = split(stored(StoreDataType.FreeGift), new int[1])[0];

		SafeHouseItems = new int[][] { new int[LevelData.DropItemSafeHouseKindNum * 2], new int[LevelData.DropItemSafeHouseKindNum * 2] };
		split(stored(StoreDataType.SafeHouse), SafeHouseItems);

		int[][][] mission = new int[][][] {
			Enumerable.Range(0, 3).Select(i => new MissionEvent(-1, -1, 3, 0, 0).ToIntAry()).ToArray(),
			new int[][] { new int[19] },
		};
		split(stored(StoreDataType.MissionEvent), mission);
		missionEventData = mission[0].Select(values => new MissionEvent(values[0], values[1], values[2], values[3], values[4])).ToArray();
		missionEventAct = mission[1][0];

		int[] teaching = split(stored(StoreDataType.Teaching), new int[4]);
		teachingSubLevel = teaching[0];
		hasTeaching = teaching[1];
		hasEquipTrial = teaching[2];
		hasTrialPacks = teaching[3];
	}
}
