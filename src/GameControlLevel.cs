using System.Collections;
using UnityEngine;
using Array = UnityScript.Lang.Array;

/// <summary>
/// GameControl's level flow: the level row and its waves (the NPC prototypes of each slot, the
/// plan of who comes in which wave, spawning along the waypoints), the player's hits, shots and
/// kills, death and revive, and the end of the level.
/// </summary>
public partial class GameControl : GameControlBase
{
	// NPC prototypes per slot (keys below 100; corpses under slot + 100) and the idle copies per slot
	public Hashtable NpcModelBase = new Hashtable();
	public Hashtable NpcModel = new Hashtable();
	public GameObject[] NpcObject = new GameObject[0];
	public GameObject[] saveUpWaveEnemyGameObject = new GameObject[0];
	public int[] current_level_data;

	bool loaddead;
	bool isHostageMode;
	bool isBossAlive;
	bool showBossWarring;
	bool isBigHeadMode;
	bool isSlowMotionMode;
	bool isSlowMotion;
	bool isGodMode;
	bool isPowerUpMode;
	bool isAmmoUnlimitedMode;
	bool isRevivePause;
	[HideInInspector]
	public bool isSelfWantToExit;

	int currentWaveIndex;
	int unlimitedWaveIdx;
	int generateNpcCount;
	int currentNpcCount;
	int generateOverlap_count;
	int currentNPCType = -1;
	int nextNPCType = -1;
	int currentHostageWaveIndex;
	int generateHostageCount;
	int currentHostageCount;
	int hostageSaveCount;
	int hostageKillCount;
	int BossWarringCount;
	int preyMissCnt;
	int preyMissMax;
	int huntingMeat;
	int currentHuntingCombo;
	int bestHuntingCombo;
	int iapIdx;

	float wavePassTime;
	float waveLimitTime;
	float waveIntervalPassTime;
	float generatePassTime;
	float timeLeft;
	float BossWarringPass;
	public float BossWarringTime = 3;
	float bigHeadTime;
	float bigHeadTimeCnt;
	float slowMotionTimeMode;
	float slowMotionTimeModeCnt;
	float godModeTime;
	float godModeTimeCnt;
	float powerUpModeTime;
	float powerUpModeTimeCnt;
	float powerUpModeNumber = 2;
	float ammoUnlimitedModeTime;
	float ammoUnlimitedModeTimeCnt;
	public float askReviveTime = 5;
	float askReviveTimeCnt;
	float gameOverTimePass;
	public float gameOverTimePeriod = 2;
	public float deadSlowMotionScale = 0.3f;

	public AI_VIP ai_VIP;
	public ModelHP HP_Boss;
	public UISprite[] gui_gameModeTexture2 = new UISprite[5];
	public UILabel[] gui_gameModeText2 = new UILabel[5];
	public UILabel gui_hpText;
	public UILabel gui_waveText;
	public GameObject gui_failMask;
	public OnOffEffect godModeScript;
	public GameObject powerUpParticle;
	public InputControl inputControlScript;
	MusicObject musicScript;
	public GameTeachHandler gameTeachHandler;
	public GameReviveHandler gameReviveHandler;
	GAME_RESULT gameResult = GAME_RESULT.LEVEL_FAIL;
	REVIVE_STATE reviveState = REVIVE_STATE.REVIVE_READY;

	// the wave plan: for each wave the slots of the NPCs it brings, in order
	Array wavePlan = new Array();
	Array waveQueue = new Array();
	Array hostageWavePlan = new Array();
	Array hostageQueue = new Array();
	// the slot of each live NPC
	Hashtable npcSlot = new Hashtable();
	GameObject npcModelRoot;

	public override void Awake()
	{
		base.Awake();
		ConstInstance.gameControl = this;
		playerInfo = ConstInstance.playerInfo;
		playerInfo.resetGameInfo();
		inputControl = inputControlScript;
		animatedNGUIObject = FindObjectOfType(typeof(AnimatedNGUIObject)) as AnimatedNGUIObject;
	}

	//==================== Waves
	/// <summary>
	/// Reads the level row, finds the waypoints and loads one prototype of each NPC slot under the
	/// "NpcModel" root.
	/// </summary>
	public virtual void InitWaves()
	{
		current_level_data = LevelData.getLevelData();
		GameMode mode = ConstInstance.gameMode;
		isHostageMode = mode == GameMode.Hostage;
		generateOverlap_count = current_level_data[(int)LEVEL_DATA_COL.WAVE_OVERLAP_COUNT];
		if (mode == GameMode.Survival || mode == GameMode.Boss || mode == GameMode.Assault)
			timeLeft = current_level_data[(int)LEVEL_DATA_COL.LEVEL_PASS_VALUE1];
		if (mode == GameMode.Hunting) preyMissMax = current_level_data[(int)LEVEL_DATA_COL.LEVEL_PASS_VALUE2];
		currentWaveIndex = 0;
		currentHostageWaveIndex = 0;
		generateNpcCount = 0;
		currentNpcCount = 0;
		generateHostageCount = 0;
		currentHostageCount = 0;

		// The waypoints of this scene, not those a scene before left in the static list.
		EnemyWayPoint.getAllPoints(true);
		EnemyWayPoint.RebuildWaypointList();

		npcModelRoot = new GameObject("NpcModel");
		for (int i = 0; i < current_level_data[(int)LEVEL_DATA_COL.NPC_TYPE_COUNT]; i++)
		{
			Array list = new Array();
			GameObject go = LevelData.LoadModelPrefab(npcData(i, LEVEL_DATA_COL.NPC_MODEL), npcData(i, LEVEL_DATA_COL.NPC_EQUIPMENT1), npcData(i, LEVEL_DATA_COL.NPC_EQUIPMENT2), npcData(i, LEVEL_DATA_COL.NPC_ANIMATOR_IDX));
			if (go)
			{
				go.transform.parent = npcModelRoot.transform;
				go.transform.localPosition = Vector3.zero;
				go.SetActive(false);
				list.Add(go);
			}
			NpcModelBase.Add(i, list);
			NpcModel.Add(i, new Array());
		}
	}

	/// <summary>A column of NPC slot's part of the level row.</summary>
	public virtual int npcData(int slot, LEVEL_DATA_COL col)
	{
		return current_level_data[(int)col + slot * ((int)LEVEL_DATA_COL.NPC_MONEY - (int)LEVEL_DATA_COL.NPC_MODEL + 1)];
	}

	/// <summary>The profile of an NPC slot; null for a range target's slot (profile -1).</summary>
	public virtual int[] npcProfile(int slot)
	{
		int profile = npcData(slot, LEVEL_DATA_COL.NPC_PROFILE);
		return profile < 0 ? null : LevelData.getNpcProfileData(profile);
	}

	public virtual bool isHostageSlot(int slot)
	{
		return npcData(slot, LEVEL_DATA_COL.NPC_POINT_KIND) == (int)NPC_TYPE.HOSTAGE;
	}

	/// <summary>
	/// The plan of every wave: from its first wave on, a slot brings NPC_COUNT NPCs a wave until
	/// NPC_COUNT_LIMIT of it have come. Hostage slots make their own plan in hostage mode.
	/// </summary>
	public virtual void prepareGenerateAllNpc()
	{
		wavePlan = new Array();
		hostageWavePlan = new Array();
		int slots = current_level_data[(int)LEVEL_DATA_COL.NPC_TYPE_COUNT];
		int[] left = new int[slots];
		for (int i = 0; i < slots; i++) left[i] = npcData(i, LEVEL_DATA_COL.NPC_COUNT_LIMIT);
		for (int w = 0; w < current_level_data[(int)LEVEL_DATA_COL.WAVE_TOTAL_COUNT]; w++)
		{
			Array wave = new Array();
			Array hostageWave = new Array();
			for (int i = 0; i < slots; i++)
			{
				if (npcData(i, LEVEL_DATA_COL.NPC_WAVE_START) > w) continue;
				int count = Mathf.Min(npcData(i, LEVEL_DATA_COL.NPC_COUNT), left[i]);
				left[i] -= count;
				for (int n = 0; n < count; n++)
				{
					if (isHostageMode && isHostageSlot(i)) hostageWave.Add(i);
					else wave.Add(i);
				}
			}
			wavePlan.Add(wave);
			hostageWavePlan.Add(hostageWave);
		}
	}

	/// <summary>The endless waves after the scripted ones: SWAVE_COUNT NPCs of slot SWAVE_INDEX a wave.</summary>
	public virtual void prepareGenerateHuntingUnlimitedNpc()
	{
		int slot = current_level_data[(int)LEVEL_DATA_COL.SWAVE_INDEX + npcSlotsOffset()];
		int count = Mathf.Max(1, current_level_data[(int)LEVEL_DATA_COL.SWAVE_COUNT + npcSlotsOffset()]);
		unlimitedWaveIdx = wavePlan.length;
		Array wave = new Array();
		for (int n = 0; n < count; n++) wave.Add(slot);
		wavePlan.Add(wave);
		hostageWavePlan.Add(new Array());
	}

	/// <summary>How far the SWAVE columns sit past their enum place: the slots beyond the first.</summary>
	public virtual int npcSlotsOffset()
	{
		return (current_level_data[(int)LEVEL_DATA_COL.NPC_TYPE_COUNT] - 1) * ((int)LEVEL_DATA_COL.NPC_MONEY - (int)LEVEL_DATA_COL.NPC_MODEL + 1);
	}

	/// <summary>The next wave: its NPCs are queued and its clock starts.</summary>
	public virtual void setNextWave(bool hostage)
	{
		if (hostage)
		{
			if (currentHostageWaveIndex < hostageWavePlan.length)
				hostageQueue = new Array((IEnumerable)hostageWavePlan[currentHostageWaveIndex]);
			currentHostageWaveIndex++;
			generateHostageCount = hostageQueue.length;
			return;
		}
		int idx = Mathf.Min(currentWaveIndex, wavePlan.length - 1);
		waveQueue = idx >= 0 ? new Array((IEnumerable)wavePlan[idx]) : new Array();
		currentWaveIndex++;
		generateNpcCount = waveQueue.length;
		waveLimitTime = current_level_data[(int)LEVEL_DATA_COL.WAVE_LIMIT_TIME];
		wavePassTime = 0;
		waveIntervalPassTime = 0;
		generatePassTime = current_level_data[(int)LEVEL_DATA_COL.WAVE_GENERATE_TIME];
		currentNPCType = waveQueue.length > 0 ? (int)waveQueue[0] : -1;
		nextNPCType = currentNPCType;
		updateGUI();
		if (Debug.isDebugBuild) Debug.Log("wave " + currentWaveIndex + "/" + current_level_data[(int)LEVEL_DATA_COL.WAVE_TOTAL_COUNT] + ": " + generateNpcCount + " npc");
	}

	/// <summary>True once WAVE_INTERVAL_TIME has passed while the next wave waits.</summary>
	public virtual bool checkWaveInterval(bool hostage)
	{
		waveIntervalPassTime += Time.deltaTime;
		if (waveIntervalPassTime < current_level_data[(int)LEVEL_DATA_COL.WAVE_INTERVAL_TIME]) return false;
		waveIntervalPassTime = 0;
		return true;
	}

	/// <summary>
	/// Every WAVE_GENERATE_TIME the next queued NPC comes in, while fewer than WAVE_MODLE_LIMIT
	/// are alive and their weight stays within WAVE_WEIGHT_LIMIT.
	/// </summary>
	public virtual void generateNpcCheck(bool hostage)
	{
		Array queue = hostage ? hostageQueue : waveQueue;
		if (queue.length == 0) return;
		generatePassTime += hostage ? 0 : Time.deltaTime;
		if (!hostage && generatePassTime < current_level_data[(int)LEVEL_DATA_COL.WAVE_GENERATE_TIME]) return;
		int slot = (int)queue[0];
		if (currentNpcCount >= current_level_data[(int)LEVEL_DATA_COL.WAVE_MODLE_LIMIT]) return;
		if (liveWeight() + npcData(slot, LEVEL_DATA_COL.NPC_WEIGHT) > current_level_data[(int)LEVEL_DATA_COL.WAVE_WEIGHT_LIMIT]) return;
		GameObject npc = createNpc(slot);
		queue.RemoveAt(0);
		if (hostage) generateHostageCount = queue.length;
		else
		{
			generateNpcCount = queue.length;
			generatePassTime = 0;
			currentNPCType = slot;
			nextNPCType = queue.length > 0 ? (int)queue[0] : -1;
		}
		if (npc == null) return;
		addNpcObject(npc);
		npcSlot[npc] = slot;
		if (hostage) currentHostageCount++;
		else currentNpcCount++;
	}

	public virtual int liveWeight()
	{
		int weight = 0;
		foreach (GameObject go in NpcObject)
			if (go && npcSlot.Contains(go)) weight += npcData((int)npcSlot[go], LEVEL_DATA_COL.NPC_WEIGHT);
		return weight;
	}

	/// <summary>
	/// An NPC of the slot at one of its spawn points: an idle copy or a new one of the prototype,
	/// with its profile, AI, waypoint, attack and HP.
	/// </summary>
	public virtual GameObject createNpc(int slot)
	{
		Array prototypes = NpcModelBase[slot] as Array;
		if (prototypes == null || prototypes.length == 0) return null;
		Array points = EnemyWayPoint.NpcIDHashtable[slot] as Array;
		if (points == null || points.length == 0)
		{
			if (Debug.isDebugBuild) Debug.LogError("generateNpcCheck: no waypoint for npc slot " + slot);
			return null;
		}
		GameObject prototype = prototypes[0] as GameObject;
		GameObject npc = Instantiate(prototype) as GameObject;
		npc.name = prototype.name;
		npc.transform.parent = null;
		int pointIdx = freePoint(points);
		EnemyWayPoint point = EnemyWayPoint.Find(pointIdx);
		if (point) npc.transform.position = point.transform.position;
		npc.SetActive(true);

		// A range target has no profile and no AI.
		int[] profile = npcProfile(slot);
		AI_Base ai = npc.GetComponent(typeof(AI_Base)) as AI_Base;
		if (ai)
		{
			ai.NpcID = slot;
			ai.setProfile(profile);
			// A boss's AI data holds one mode a weapon step: it starts on its first (changeAIMode steps on).
			ai.setAIData(profile[(int)PROFILE_COL.UNIT_TYPE] == (int)TPYE.BOSS ? 0 : pointAIIndex(point));
			ai.setWayPoint(pointIdx);
			ai.setDynamic(ConstInstance.dynamicMode);
			ai.setLook(true, true);
			ai.setWaveAttackHostageWeight(current_level_data[(int)LEVEL_DATA_COL.WAVE_ATTACK_HOSTAGE_WEIGHT]);
		}
		ModelHP hp = npc.GetComponent<ModelHP>();
		if (hp)
		{
			hp.setDamageHP(npcData(slot, LEVEL_DATA_COL.NPC_ATTACK), npcData(slot, LEVEL_DATA_COL.NPC_HP));
			hp.setEnemyDamage(npcData(slot, LEVEL_DATA_COL.NPC_ATTACK));
			// Its corpse: a copy of the one prepared at slot + 100, posed and shown by ModelHP.dead.
			Array corpses = NpcModelBase[slot + 100] as Array;
			if (corpses != null && corpses.length > 0) hp.deadObject = Instantiate(corpses[0] as GameObject) as GameObject;
			// The boss of a boss level: its HP is the mode's goal.
			if (ConstInstance.gameMode == GameMode.Boss && profile[(int)PROFILE_COL.UNIT_TYPE] == (int)TPYE.BOSS)
			{
				HP_Boss = hp;
				isBossAlive = true;
			}
		}
		if (ai) ai.setStart();
		return npc;
	}

	/// <summary>The first of the points with the fewest live NPCs on it.</summary>
	public virtual int freePoint(Array points)
	{
		int best = (int)points[0], bestCount = int.MaxValue;
		foreach (int idx in points)
		{
			int count = 0;
			foreach (GameObject go in NpcObject)
			{
				AI_Base ai = go ? go.GetComponent(typeof(AI_Base)) as AI_Base : null;
				if (ai && ai.getWayPointIdx() == idx) count++;
				// A range target has no AI: it stays on the point it came in at.
				else if (go && !ai && go.transform.position == EnemyWayPoint.Find(idx).transform.position) count++;
			}
			if (count < bestCount) { best = idx; bestCount = count; }
		}
		return best;
	}

	/// <summary>
	/// One of the AI kinds the point allows, as the AI data index: the place of its EnemyAI_Type
	/// bit (LIFT 0, MOVING 1, RUNNING_ATTACK 2, AWAKE 3).
	/// </summary>
	public virtual int pointAIIndex(EnemyWayPoint point)
	{
		if (point == null) return 0;
		Array aiTypes = EnemyWayPoint.filterAIType(point.flags_AI_Type);
		if (aiTypes.length == 0) return 0;
		int bit = (int)aiTypes[Random.Range(0, aiTypes.length)];
		int idx = 0;
		while (bit > 1) { bit >>= 1; idx++; }
		return idx;
	}

	public virtual void addNpcObject(GameObject npc)
	{
		GameObject[] list = new GameObject[NpcObject.Length + 1];
		NpcObject.CopyTo(list, 0);
		list[NpcObject.Length] = npc;
		NpcObject = list;
	}

	/// <summary>Takes an NPC off the live list; false when it was not on it.</summary>
	public virtual bool removeNpcObject(GameObject npc)
	{
		int idx = System.Array.IndexOf(NpcObject, npc);
		if (idx < 0) return false;
		GameObject[] list = new GameObject[NpcObject.Length - 1];
		System.Array.Copy(NpcObject, 0, list, 0, idx);
		System.Array.Copy(NpcObject, idx + 1, list, idx, NpcObject.Length - idx - 1);
		NpcObject = list;
		return true;
	}

	/// <summary>An NPC leaves the level alive.</summary>
	public virtual void eraseNpc(GameObject npc)
	{
		int slot = npcSlot.Contains(npc) ? (int)npcSlot[npc] : -1;
		if (!removeNpcObject(npc)) return;
		npcSlot.Remove(npc);
		if (isHostageMode && slot >= 0 && isHostageSlot(slot))
		{
			currentHostageCount--;
			hostageSaveCount++;
			updateGUI();
		}
		else currentNpcCount--;
		if (ConstInstance.gameMode == GameMode.Hunting)
		{
			preyMissCnt++;
			bestHuntingCombo = Mathf.Max(bestHuntingCombo, currentHuntingCombo);
			currentHuntingCombo = 0;
		}
	}

	public virtual int getCurrentWaveIndex()
	{
		return currentWaveIndex;
	}

	public virtual int getCurrentNpcCount()
	{
		return currentNpcCount;
	}

	//==================== Start and end
	public virtual void doGameStart()
	{
		gameStatus = GAME_STATUS_RUN;
		if (ConstInstance.gameMode == GameMode.Boss) showBossWarring = true;
		updateGUI();
	}

	public virtual void doGameOver()
	{
		isGameOver = true;
		gameStatus = GAME_STATUS_GAMEOVER;
		gameOverTimePass = Time.realtimeSinceStartup;
		isSlowMotion = false;
		Time.timeScale = currentTimeScale;
		inputControl.Pause();
		if (gameResult == GAME_RESULT.LEVEL_FAIL && gui_failMask) gui_failMask.SetActive(true);
		int banner = gameResult == GAME_RESULT.LEVEL_CLEAR ? 1 : 2;
		if (!isSelfWantToExit && banner < showStageLevelObject.Length) AddShowStageLevelObject(banner);
		if (Debug.isDebugBuild) Debug.Log("doGameOver: " + gameResult);
	}

	public override void setGameOver(bool isDead)
	{
		setGameOver(isDead, false);
	}

	/// <summary>
	/// The player died (isDead; with isSlowMotion the revive prompt comes first) or quit the
	/// level from the pause menu.
	/// </summary>
	public override void setGameOver(bool isDead, bool isSlowMotion)
	{
		if (isGameOver || gameStatus == GAME_STATUS_SLOWMOTION) return;
		gameResult = GAME_RESULT.LEVEL_FAIL;
		if (!isDead) isSelfWantToExit = true;
		if (isDead && isSlowMotion && gameReviveHandler)
		{
			this.isSlowMotion = true;
			gameStatus = GAME_STATUS_SLOWMOTION;
			inputControl.Pause();
			Time.timeScale = deadSlowMotionScale;
			reviveState = REVIVE_STATE.REVIVE_ASK;
			askReviveTimeCnt = Time.realtimeSinceStartup + askReviveTime;
			gameReviveHandler.showReviveConfirm(true, askReviveTime);
			return;
		}
		doGameOver();
	}

	public virtual void doReviveCancel()
	{
		if (gameReviveHandler) gameReviveHandler.showReviveConfirm(false, 0);
		reviveState = REVIVE_STATE.REVIVE_FAIL;
		setPause(false);
	}

	/// <summary>The revive prompt's buy button: paid in coins, or coins bought first.</summary>
	public virtual void OnButtonRevive(GameObject go)
	{
		if (reviveState != REVIVE_STATE.REVIVE_ASK || isRevivePause) return;
		isRevivePause = true;
		if (gameReviveHandler.checkReviveCost()) updatePurchase();
		else
		{
			iapIdx = IAPData.instance.getNeedCoinIndex(gameReviveHandler.getReviveCost() - ConstInstance.getPlayerCoin());
			StartCoroutine(Revive());
		}
	}

	/// <summary>The revive prompt's skip button: off to the gun shop's upgrades.</summary>
	public virtual void OnButtonReviveSkip(GameObject go)
	{
		if (reviveState != REVIVE_STATE.REVIVE_ASK) return;
		if (gameReviveHandler) gameReviveHandler.showReviveConfirm(false, 0);
		reviveState = REVIVE_STATE.REVIVE_SKIP;
		setPause(false);
	}

	public virtual void updatePurchase()
	{
		ConstInstance.updatePlayerCoin(-gameReviveHandler.getReviveCost());
		playerInfo.updateHP(PlayerInfo.MAX_HP);
		playerInfo.doReviveUpdateBullet();
		if (playerScript) playerScript.setRevival();
		reviveState = REVIVE_STATE.REVIVE_SUCCESSFUL;
		gameReviveHandler.showReviveConfirm(false, 0);
		isSlowMotion = false;
		Time.timeScale = currentTimeScale;
		setPause(false);
		gameStatus = GAME_STATUS_RUN;
		inputControl.Resume();
		inputControl.checkBullet(false);
		isRevivePause = false;
		updateGUI();
	}

	public override void setPause(bool pause)
	{
		isPause = pause;
		base.setPause(pause);
	}

	//==================== The player
	public override void applyDamage(float damage)
	{
		if (gameStatus != GAME_STATUS_RUN || isGodMode) return;
		bool alive = playerInfo.applyDamage(damage);
		if (playerScript) playerScript.playAction(Random.Range(0, 2) == 0 ? "Hurt1" : "Hurt2");
		updateGUI();
		if (!alive)
		{
			if (playerScript) playerScript.setDead();
			setGameOver(true, true);
		}
	}

	public override void updateShot()
	{
		playerInfo.updateShot();
	}

	public override void updateHit(bool isHit)
	{
		playerInfo.updateHit(isHit);
	}

	/// <summary>
	/// An NPC is killed: an enemy (updateKill) gives its score and money, a head shot counts once;
	/// a hostage or civilian is a casualty.
	/// </summary>
	public override void killNpc(GameObject npc, bool updateKill, bool isGunShot, bool isHeadShot, bool isFlashed, bool isMGL)
	{
		int slot = npcSlot.Contains(npc) ? (int)npcSlot[npc] : -1;
		bool isLive = removeNpcObject(npc);
		npcSlot.Remove(npc);
		int[] profile = slot >= 0 ? npcProfile(slot) : null;
		if (profile != null && profile[(int)PROFILE_COL.UNIT_TYPE] == (int)TPYE.ITEMDROP)
			dropItem(npc.transform.position);
		if (updateKill)
		{
			playerInfo.updateKill();
			if (slot >= 0)
			{
				playerInfo.killScore += npcData(slot, LEVEL_DATA_COL.NPC_SCORE);
				playerInfo.killMoney += npcData(slot, LEVEL_DATA_COL.NPC_MONEY);
			}
			if (isHeadShot)
			{
				playerInfo.updateHeadShot();
				playerInfo.headShotKill++;
			}
			if (isGunShot) playerInfo.weaponKills[inputControl.getWeaponMode()]++;
		}
		else
		{
			playerInfo.casualtyCount++;
			if (slot >= 0)
			{
				playerInfo.casualtyScore += npcData(slot, LEVEL_DATA_COL.NPC_SCORE);
				playerInfo.casualtyMoney += npcData(slot, LEVEL_DATA_COL.NPC_MONEY);
			}
		}
		if (Debug.isDebugBuild) Debug.Log("killNpc " + npc.name + (isHeadShot ? " head shot" : "") + ", kills " + playerInfo.kill + ", head shots " + playerInfo.headShotCount);
		if (isLive)
		{
			if (isHostageMode && slot >= 0 && isHostageSlot(slot))
			{
				currentHostageCount--;
				hostageKillCount++;
			}
			else currentNpcCount--;
		}
		updateGUI();
	}

	public override bool getPowerUpMode()
	{
		return isPowerUpMode;
	}

	public override float getPowerUpModeNumber()
	{
		return powerUpModeNumber;
	}

	public override bool getAmmoUnlimitedMode()
	{
		return isAmmoUnlimitedMode;
	}

	/// <summary>The player's HP, the wave, and the mode's own counter.</summary>
	public virtual void updateGUI()
	{
		if (gui_hpText) gui_hpText.text = "HP " + Mathf.RoundToInt(playerInfo.hp);
		if (gui_waveText && current_level_data != null) gui_waveText.text = "Wave " + currentWaveIndex + "/" + current_level_data[(int)LEVEL_DATA_COL.WAVE_TOTAL_COUNT];
		UILabel modeText = gui_gameModeText2.Length > 0 ? gui_gameModeText2[0] : null;
		if (modeText == null) return;
		switch (ConstInstance.gameMode)
		{
		case GameMode.Survival:
		case GameMode.Boss:
		case GameMode.Assault:
			modeText.text = "" + Mathf.Max(0, Mathf.CeilToInt(timeLeft));
			break;
		case GameMode.VIP:
			if (ai_VIP) modeText.text = "" + ai_VIP.getHP();
			break;
		case GameMode.Hunting:
			modeText.text = huntingMeat + "/" + current_level_data[(int)LEVEL_DATA_COL.LEVEL_PASS_VALUE1];
			break;
		case GameMode.Hostage:
			modeText.text = hostageSaveCount + "/" + current_level_data[(int)LEVEL_DATA_COL.LEVEL_PASS_VALUE1];
			break;
		}
	}

	public virtual void clearAnimatedNGUI()
	{
		if (animatedNGUIObject) animatedNGUIObject.clearAll();
	}

	/// <summary>An enemy's miss strikes the scenery near the player.</summary>
	public virtual void applyStageHitPoint()
	{
		foreach (StageHitPoint point in FindObjectsOfType(typeof(StageHitPoint)))
			point.createHitPointParticle();
	}

	//==================== Hostages, VIP, prey
	public virtual int hasAttackableHostage()
	{
		for (int i = 0; i < NpcObject.Length; i++)
			if (NpcObject[i] && npcSlot.Contains(NpcObject[i]) && isHostageSlot((int)npcSlot[NpcObject[i]])) return i;
		if (ai_VIP && ai_VIP.getHP() > 0) return NpcObject.Length;
		return -1;
	}

	public virtual AI_HOSTAGE_BASE getHostage(int idx)
	{
		if (idx >= 0 && idx < NpcObject.Length && NpcObject[idx]) return NpcObject[idx].GetComponent(typeof(AI_HOSTAGE_BASE)) as AI_HOSTAGE_BASE;
		return ai_VIP;
	}

	public virtual bool isHostageAttackable(GameObject go)
	{
		return go && go.activeInHierarchy && go.GetComponent(typeof(AI_HOSTAGE_BASE)) != null;
	}

	public virtual void updateHostage(bool add, AI_HOSTAGE_BASE hostage)
	{
		if (hostage is AI_VIP) ai_VIP = add ? hostage as AI_VIP : null;
	}

	public virtual void doVIP_GameStop()
	{
		waveQueue.Clear();
		generateNpcCount = 0;
	}

	public virtual void doVIP_GameOver(bool isDead)
	{
		gameResult = isDead ? GAME_RESULT.LEVEL_FAIL : GAME_RESULT.LEVEL_CLEAR;
		doGameOver();
	}

	public virtual void updateCivilianKill()
	{
		playerInfo.casualtyCount++;
	}

	public virtual void updateMeat(int npcID)
	{
		if (npcID >= 0) huntingMeat += npcData(npcID, LEVEL_DATA_COL.NPC_SCORE) / 10;
		ConstInstance.missionEventAct[MissionData.MISSION_EVENT_TRAINING_PREY]++;
		currentHuntingCombo++;
		bestHuntingCombo = Mathf.Max(bestHuntingCombo, currentHuntingCombo);
		updateGUI();
	}

	//==================== Drop items and their power-ups
	public float slowMotionScale = 0.5f;

	/// <summary>
	/// A unit of the ITEMDROP type shot (the animals that run off, which the tutorial says to shoot
	/// for items) leaves one of the drop items the level preloads, at random, where it was: the
	/// equipped grenade's item for Grenade, one of the level's two safe-house items for SafeHouse*.
	/// </summary>
	public virtual GameObject dropItem(Vector3 pos)
	{
		int kind = Random.Range(0, (int)DropItem.Max);
		string prefab;
		if (kind == (int)DropItem.Grenade) prefab = LevelData.Drop_Item_Grenade_Prefab[ConstInstance.getLevelDataEquipmentID(2)];
		else if (kind >= (int)DropItem.SafeHouse1)
		{
			int house = LevelData.SafeHouseLevelDrop[ConstInstance.mainLevelSelectIndex][Random.Range(0, 2)];
			if (house == -1) return null;
			prefab = LevelData.Drop_Item_SafeHouse_Prefab[house];
		}
		else prefab = LevelData.Drop_Item_Prefab[kind];
		Object item = Resources.Load(LevelData.Drop_Item_Path + prefab);
		if (Debug.isDebugBuild) Debug.Log("dropItem " + prefab + " at " + pos);
		return item ? Instantiate(item, pos, Quaternion.identity) as GameObject : null;
	}

	public override void hitItem(DropItem _itemType, GameObject gameObject, int money)
	{
		hitItem(_itemType, gameObject, money, true, 0, 0);
	}

	/// <summary>
	/// A drop item shot: medic heals, walkie-talkie (supplies) and grenade refill, cash pays, a safe-house item is
	/// kept as booty; scope (big heads), slow motion, helmet (god mode), beverages (power-up) and
	/// ammo (unlimited ammo) start their mode for _value1 seconds.
	/// </summary>
	public override void hitItem(DropItem _itemType, GameObject gameObject, int money, bool is_use, int _value1, int _value2)
	{
		playerInfo.hitItemCount++;
		ConstInstance.missionEventAct[MissionData.MISSION_EVENT_COLLECT_ITEM]++;
		playerInfo.killMoney += money;
		if (gameObject) Destroy(gameObject);
		if (!is_use) return;
		switch (_itemType)
		{
		case DropItem.Medic:
			playerInfo.updateHP(_value1);
			break;
		case DropItem.WalkieTalkie:
			playerInfo.addSupplyBullet(0);
			playerInfo.addSupplyBullet(1);
			break;
		case DropItem.Grenade:
			playerInfo.addSupplyBullet(2);
			break;
		case DropItem.Scope:
			isBigHeadMode = true;
			bigHeadTime = _value1;
			bigHeadTimeCnt = 0;
			foreach (GameObject npc in NpcObject)
			{
				ModelHP hp = npc ? npc.GetComponent<ModelHP>() : null;
				if (hp) hp.setBigHeadMode(_value1);
			}
			break;
		case DropItem.SlowMotion:
			isSlowMotionMode = true;
			slowMotionTimeMode = _value1;
			slowMotionTimeModeCnt = 0;
			Time.timeScale = slowMotionScale;
			break;
		case DropItem.Helmet:
			isGodMode = true;
			godModeTime = _value1;
			godModeTimeCnt = 0;
			if (godModeScript) godModeScript.setOnOffEffect(true);
			break;
		case DropItem.Beverages:
			isPowerUpMode = true;
			powerUpModeTime = _value1;
			powerUpModeTimeCnt = 0;
			if (powerUpParticle) powerUpParticle.SetActive(true);
			break;
		case DropItem.Ammo:
			isAmmoUnlimitedMode = true;
			ammoUnlimitedModeTime = _value1;
			ammoUnlimitedModeTimeCnt = 0;
			break;
		case DropItem.Cash:
			break;
		default:
			if (_itemType >= DropItem.SafeHouse1 && _itemType < DropItem.Max) playerInfo.safeHouseItem[_itemType - DropItem.SafeHouse1]++;
			break;
		}
		if (Debug.isDebugBuild) Debug.Log("hitItem " + _itemType + " for " + _value1 + " s");
		inputControl.checkBullet(false);
		updateGUI();
	}

	//==================== The shooting range
	int targetFailCount;
	// The hurt number a range target shows where it is hit: a copy of this label, for hurtNumTime seconds.
	public UILabel gui_hurtNum;
	public float hurtNumTime = 1;

	/// <summary>A range target is hit (WeaponsManager): its damage shows as a number where the shot struck.</summary>
	public override void updateHurtNum(GameObject gameObject, int _num, Vector3 _point)
	{
		if (Debug.isDebugBuild) Debug.Log("updateHurtNum " + gameObject.name + ": " + _num);
		if (gui_hurtNum == null) return;
		GameObject go = Instantiate(gui_hurtNum.gameObject) as GameObject;
		go.name = gui_hurtNum.name;
		go.transform.parent = gui_hurtNum.transform.parent;
		Vector3 screen = Camera.main.WorldToScreenPoint(_point);
		go.transform.localPosition = new Vector3(screen.x - Screen.width * 0.5f, screen.y - Screen.height * 0.5f, 0);
		go.GetComponent<UILabel>().text = "" + _num;
		go.SetActive(true);
		Destroy(go, hurtNumTime);
		if (animatedNGUIObject) animatedNGUIObject.Add(go);
	}

	/// <summary>A moving range target got away (CollisionRange): a fail of the training.</summary>
	public override void appleObjectFail()
	{
		targetFailCount++;
		if (Debug.isDebugBuild) Debug.Log("appleObjectFail: " + targetFailCount + " targets got away");
	}
}
