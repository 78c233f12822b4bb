/*
 * Runs the level as a state machine in Update, moving gameStatus one step per frame through
 * loading, corpse building, mission tips, help, start, play, game over and results. Loading makes
 * corpse copies of the NPC prototypes and stores them under keys offset by 100 in NpcModelBase,
 * then creates the player, preloads drop items and starts the first wave. During play it counts
 * down timed power-up modes, checks the current game mode's win or loss rule, and starts the next
 * wave once the wave timer runs out and few enough NPCs remain. Game over waits in real time, then
 * fills mode-specific result slots and either shows the results or loads the gun shop.
 */
using System;
using System.Collections;
using UnityEngine;
using Array = UnityScript.Lang.Array;

public partial class GameControl : GameControlBase
{
	override public void Update ()
	{
		// The exit check only acts when not already paused, so showPauseMenu is always called with
		// true here.
		if (!isPause && Paladin.Util.Utility.onExit_check ())
			showPauseMenu (!isPause);
		
		// A pending delayed request is handled here: the flag is cleared, setPause(false) is
		// called and the rest of this frame is skipped.
		if (isDelayPause)
		{
			isDelayPause = false;
			setPause (false);
			return;
		}
		
		// Each case does one step and sets the next status, which runs on a later frame, so a
		// level takes several frames to get through loading.
		switch (gameStatus)
		{
		// Input is paused and the game panel hidden while the mission tips show; waves are
		// initialised before the corpse step.
		case GAME_STATUS_LOAD:
			inputControl.Pause ();
			NGUITools.SetActive (gamePanel.gameObject, false);
			missionTipsHandler.showMissionTips (true);
			
			InitWaves ();
		
			gameStatus = GAME_STATUS_LOAD_DEAD;		
			break;
			
		case GAME_STATUS_LOAD_DEAD:
			// This state takes two passes: the first builds the corpses and sets loaddead, and a
			// later frame takes the else branch to finish loading.
			if(loaddead == false)
			{
			//---------------------------------------
			//Duplicate a copy of the dead bodies
			//---------------------------------------
				GameObject deadModelRoot = new GameObject();
				deadModelRoot.name = "NpcModel_D";
				deadModelRoot.transform.position = new Vector3(55f, 1f, 0f);
				
				// New keys go into tempHT first because adding to NpcModelBase while its Keys are
				// being enumerated would break the foreach.
				Hashtable tempHT = new Hashtable();
				foreach (int key in NpcModelBase.Keys)
				{
					// Corpse lists use the model key plus 100, so key 3 gets corpses under 103; a
					// key that already exists is skipped, so a second run adds no duplicates.
					int tkey = key + 100;
					if(NpcModelBase.Contains(tkey) == false)
					{
						tempHT.Add(tkey, new Array());
						Array prototypes = NpcModelBase[key] as Array;
						for (int i = 0; i < prototypes.length; i++)
						{
							GameObject prototype = prototypes[i] as GameObject;
							ModelHP hp = prototype.GetComponent<ModelHP>();
							// A prototype without ModelHP gets no corpse, so a corpse list can be
							// shorter than its prototype list.
							if (hp != null)
							{
								GameObject deadobj = null;
								// An assigned deadObject prefab is used as is; without one, a
								// ragdoll body is built from the prototype.
								if(hp.deadObject == null)
									deadobj = ModelRagdoll.createDeadBody(prototype, prototype.name);
								else
									deadobj = GameObject.Instantiate(hp.deadObject) as GameObject;
								
								deadobj.name = prototype.name + "_D";
								deadobj.transform.parent = deadModelRoot.transform;
								// Each corpse sits under the root at (55, 1, 0), with x and y
								// zeroed and only the prototype's local z kept.
								deadobj.transform.localPosition = new Vector3(0, 0, prototype.transform.localPosition.z);
								(tempHT[tkey] as Array).Add(deadobj);
							}
						}
					}
				}
				
				foreach (int key in tempHT.Keys)
				{
					// Hashtable.Add throws on a duplicate key; NpcModelBase is guarded by the
					// Contains check above, and NpcModel gets an empty list under each new key.
					NpcModel.Add(key, new Array());
					NpcModelBase.Add(key, new Array());
					Array corpses = tempHT[key] as Array;
					for (int i = 0; i < corpses.length; i++)
						(NpcModelBase[key] as Array).Add(corpses[i] as GameObject);
				}
				tempHT.Clear();

			loaddead = true;
			}
			else{
				// Second pass: NPCs are prepared and the first wave is set up.
				prepareGenerateAllNpc ();

				setNextWave (false);

				// Hostage mode also starts the separate hostage wave stream.
				if (isHostageMode)
					setNextWave (true);
				
				gameStatus = GAME_STATUS_SHOW_MISSION_TIPS;
		
				// Equipment slot 3 picks the character data; entries 1 and 2 go through int.Parse,
				// which throws if they are not numeric.
				string[] playerinfo = LevelData.getCharacterData (ConstInstance.getLevelDataEquipmentID (3));
				int[] equipIds = new int[] {ConstInstance.getLevelDataEquipmentID (0), ConstInstance.getLevelDataEquipmentID (1), ConstInstance.getLevelDataEquipmentID (2)};
				int[] equipIndexes = new int[] {ConstInstance.getEquipmentIndex (0), ConstInstance.getEquipmentIndex (1), ConstInstance.getEquipmentIndex (2)};
				createPlayerModel (false, playerinfo[0], int.Parse (playerinfo[1]), int.Parse (playerinfo[2]), equipIds, equipIndexes);

				//preload
				for (int i = 0; i < 16; i++)
				{
					// Slot 2 loads the grenade chosen by equipment slot 2, and slots 9 to 15 load
					// the level's two safe-house drops, where -1 means none. All other slots load
					// Drop_Item_Prefab[i]. The loaded objects are discarded, so these calls only
					// bring the assets into memory early.
					if (i == 2)
						Resources.Load (LevelData.Drop_Item_Path + LevelData.Drop_Item_Grenade_Prefab[ConstInstance.getLevelDataEquipmentID(2)]);
					else if (i >= 9 && i <= 15)
					{
						if (LevelData.SafeHouseLevelDrop[ConstInstance.mainLevelSelectIndex][0] != -1)
							Resources.Load (LevelData.Drop_Item_Path + LevelData.Drop_Item_SafeHouse_Prefab[LevelData.SafeHouseLevelDrop[ConstInstance.mainLevelSelectIndex][0]]);
						if (LevelData.SafeHouseLevelDrop[ConstInstance.mainLevelSelectIndex][1] != -1)
							Resources.Load (LevelData.Drop_Item_Path + LevelData.Drop_Item_SafeHouse_Prefab[LevelData.SafeHouseLevelDrop[ConstInstance.mainLevelSelectIndex][1]]);
					}else
						Resources.Load (LevelData.Drop_Item_Path + LevelData.Drop_Item_Prefab[i]);
				}
				Resources.Load (LevelData.BigBomb_Prefab);
				
				// musicScript is looked up here because the help state plays music through it.
				musicScript = (MusicObject)FindObjectOfType (typeof(MusicObject));
			}
			break;
			
		case GAME_STATUS_SHOW_MISSION_TIPS:
			//Mission tips had shown, then start help or game
			playerScript.createPlayerDeadRagdoll ();
			// The player's dead ragdoll is created every frame while the tips show. Once they
			// close, the panel returns and help opens only on main level 1, sub level 0, while
			// showHelpCnt is above zero.
			if (!missionTipsHandler.isShow)
			{
				NGUITools.SetActive (gamePanel.gameObject, true);
				//play game
				gameStatus = GAME_STATUS_SHOW_HELP;
				
				//Show help
				if (ConstInstance.mainLevelSelectIndex == 1 && ConstInstance.subLevelSelectIndex == 0 && playerInfo.showHelpCnt > 0)
				{
					playerInfo.updateShowHelpCnt ();
					helpHandler.showGameHelp (true);
				}
			}
			break;
			
		case GAME_STATUS_SHOW_HELP:
			//Help had shown, then start game
			if (!helpHandler.isShow)
			{
				// The help object is destroyed once closed, so helpHandler cannot be used after
				// this state.
				Destroy (helpHandler.gameObject);
				
				//play game
				inputControl.Resume ();
				gameStatus = GAME_STATUS_INIT;
				
				if (ConstInstance.gameMode == GameMode.VIP)
					ai_VIP.doStart ();
				
				//Init camera view.. no show target yet...
				AddShowStageLevelObject (0);
				// missionEventAct[0] is saved and written back around checkWeaponMode, so the
				// weapon check cannot change it.
				int nowEvent = ConstInstance.missionEventAct[0];
				inputControl.checkWeaponMode ();
				ConstInstance.missionEventAct[0] = nowEvent;
				inputControl.checkBullet (true);
				
				// Both calls use the same start position; only the dynamicMode flag differs.
				if (ConstInstance.dynamicMode)
					playerScript.inShow (true, new Vector3 (-0.5f, -2.472527f, 10.14334f));
				else
					playerScript.inShow (false, new Vector3 (-0.5f, -2.472527f, 10.14334f));
				
				if (ConstInstance.gameMode != GameMode.Boss)
					musicScript.PlayMusic (0, true);
				else
					musicScript.PlayBossMusic (true);
			}
			break;
			
		case GAME_STATUS_INIT:
			// Play waits until the stage-level show object is gone; aim is resumed once, on the
			// frame the stage word is cleared.
			if (myShowStageLevelObject == null)
			{
				if (isShowStageWord)
				{
					inputControl.ResumeAim ();
					isShowStageWord = false;
				}
				
				//set in AI_VIP
				if (ConstInstance.gameMode == GameMode.VIP)
					return;
				
				// Time.frameCount counts frames since the application started, so the start is
				// also held until frame 51.
				if (Time.frameCount > 50)
					doGameStart ();
			}
			break;
			
		case GAME_STATUS_RUN:
			if (isPause)
				return;
			
			if (!isPause)
			{
				//bighead mode time count
				if (isBigHeadMode)
				{
					// Dividing deltaTime by timeScale cancels slow motion: a 0.02 s frame at
					// timeScale 0.5 gives deltaTime 0.01, and 0.02 is added to the count.
					bigHeadTimeCnt += Time.deltaTime / Time.timeScale;
					if (bigHeadTimeCnt >= bigHeadTime)
						isBigHeadMode = false;
				}
				
				//slowmotion mode time count
				if (!isSlowMotion && isSlowMotionMode)
				{
					// The slow-motion mode timer runs only while isSlowMotion is off; when it
					// expires, currentTimeScale is restored.
					slowMotionTimeModeCnt += Time.deltaTime / Time.timeScale;
					if (slowMotionTimeModeCnt >= slowMotionTimeMode)
					{
						isSlowMotionMode = false;
						Time.timeScale = currentTimeScale;
					}
				}
				
				//god mode time count
				if (isGodMode)
				{
					godModeTimeCnt += Time.deltaTime / Time.timeScale;
					if (godModeTimeCnt >= godModeTime)
					{
						isGodMode = false;
						// Unity object checks are false for null or destroyed objects, so the
						// effect is only switched off on a live object.
						if (godModeScript)
							godModeScript.setOnOffEffect (false);
					}
				}
				
				//PowerUp mode time count
				if (isPowerUpMode)
				{
					powerUpModeTimeCnt += Time.deltaTime / Time.timeScale;
					if (powerUpModeTimeCnt >= powerUpModeTime)
					{
						isPowerUpMode = false;
						if (powerUpParticle)
							powerUpParticle.SetActive (false);
					}
				}
				
				//Unlimited ammo mode time count
				if (isAmmoUnlimitedMode)
				{
					ammoUnlimitedModeTimeCnt += Time.deltaTime / Time.timeScale;
					if (ammoUnlimitedModeTimeCnt >= ammoUnlimitedModeTime)
					{
						isAmmoUnlimitedMode = false;
					}
				}
			}
			
			// Each mode's end check runs before the shared wave logic, and a finished game returns
			// before that logic runs.
			switch (ConstInstance.gameMode)
			{
			case GameMode.Campaign:
			case GameMode.Snipe:
				//Check mission player or enemies dead
				//Check between npc wave
				break;
				
			case GameMode.Survival:
				// In Survival and Assault, running out of time is a clear; in Boss it is a fail.
				timeLeft -= Time.deltaTime;
				updateGUI ();
				if (timeLeft <= 0)
				{
					gameResult = GAME_RESULT.LEVEL_CLEAR;
					doGameOver ();
					return;
				}
				break;
				
			case GameMode.Hostage:
				// The game ends once saves reach level data index 2 or kills reach index 3; if
				// both are reached, enough saves still count as a clear.
				if (hostageSaveCount >= current_level_data[2] ||
				    hostageKillCount >= current_level_data[3])
				{
					gameResult = (hostageSaveCount >= current_level_data[2]) ? GAME_RESULT.LEVEL_CLEAR : GAME_RESULT.LEVEL_FAIL;
					doGameOver ();
					return;
				}
				
				// A new hostage wave starts only when on-screen hostages are at or below
				// generateOverlap_count and none are left to spawn; after the last wave, the level
				// clears once no hostages remain.
				if (currentHostageCount <= generateOverlap_count && generateHostageCount <= 0)
				{
					if (currentHostageWaveIndex < current_level_data[4])
					{
						if (checkWaveInterval (true))
							setNextWave (true);
					}else
					{
						if (currentHostageCount <= 0)
						{
							gameResult = GAME_RESULT.LEVEL_CLEAR;
							doGameOver ();
						}
					}
				}else
					generateNpcCheck (true);
				break;
				
			case GameMode.VIP:
				updateGUI ();
				if (ai_VIP.getHP () <= 0)
				{
					if (Debug.isDebugBuild)
						Debug.Log ("ai_VIP.getHP() <= 0 !!!");
					
					gameResult = GAME_RESULT.LEVEL_FAIL;
					doGameOver ();
					return;
				}
				break;
				
			case GameMode.Boss:
				timeLeft -= Time.deltaTime;
				
				// BossWarringCount goes up once per frame, so the warning flashes red for frames 0
				// to 4 and white for 5 to 9 of each ten until BossWarringTime has passed, then
				// stays white.
				if (showBossWarring)
				{
					BossWarringPass += Time.deltaTime;
					BossWarringCount++;
					if (BossWarringPass <= BossWarringTime)
					{
						gui_gameModeTexture2[4].color = ((BossWarringCount % 10) >= 5) ? Color.white : Color.red;
						gui_gameModeText2[4].color = ((BossWarringCount % 10) >= 5) ? Color.white : Color.red;
					}else
					{
						showBossWarring = false;
						gui_gameModeTexture2[4].color = Color.white;
						gui_gameModeText2[4].color = Color.white;
					}
				}
				updateGUI ();
				// The boss counts as beaten if its HP is at or below zero, or if isBossAlive is
				// set and the HP object is gone; this is checked before the timer, so a kill wins
				// on the same frame.
				if ((HP_Boss && HP_Boss.getHP () <= 0) || (isBossAlive && !HP_Boss))
				{
					gameResult = GAME_RESULT.LEVEL_CLEAR;
					doGameOver ();
					return;
				}
				if (timeLeft <= 0)
				{
					gameResult = GAME_RESULT.LEVEL_FAIL;
					doGameOver ();
					return;
				}
				break;
				
			case GameMode.Hunting:
				updateGUI ();
				// Hunting ends when misses reach preyMissMax; it clears only if huntingMeat has
				// reached level data index 2.
				if (preyMissCnt >= preyMissMax)
				{
					gameResult = (huntingMeat >= current_level_data[2]) ? GAME_RESULT.LEVEL_CLEAR : GAME_RESULT.LEVEL_FAIL;
					doGameOver ();
					return;
				}
				break;
				
			case GameMode.Assault:
				timeLeft -= Time.deltaTime;
				updateGUI ();
				if (timeLeft <= 0)
				{
					gameResult = GAME_RESULT.LEVEL_CLEAR;
					doGameOver ();
					return;
				}
				break;
			}

			// The next wave needs three things: the wave timer has run out, living NPCs are at or
			// below generateOverlap_count, and nothing is left to spawn. For example, with an
			// overlap of 2 and two NPCs left, the next wave can start.
			if (wavePassTime >= waveLimitTime &&
			    currentNpcCount <= generateOverlap_count &&
			    generateNpcCount <= 0)
			{
				if (currentWaveIndex < current_level_data[4])
				{
					if (checkWaveInterval (false))
					{
						// In teaching sub level 0, at teach step 2 after wave 1, the teach screen
						// is shown and both NPC types are set to -1; returning skips setNextWave,
						// so the wave does not advance this frame.
						if (ConstInstance.isTeaching () && ConstInstance.teachingSubLevel == 0 &&
						    currentWaveIndex == 1 && gameTeachHandler.getTeachStep () == 2 )
						{
							gameTeachHandler.showGameTeach (true, ConstInstance.teachingSubLevel, gameTeachHandler.getTeachStep ());
							currentNPCType = -1;
							nextNPCType = -1;
							return ;
						}
						setNextWave (false);
					}
				}else
				if (currentNpcCount <= 0 && !isHostageMode)
				{
					// After the last wave, with no NPCs left: Campaign and the target modes clear.
					// Boss, Survival, Hostage, Hunting and Assault jump to unlimitedWaveIdx and
					// keep sending waves, and VIP does nothing here.
					switch (ConstInstance.gameMode)
					{
					case GameMode.Campaign:
						gameResult = GAME_RESULT.LEVEL_CLEAR;
						doGameOver ();
						break;
					case GameMode.Snipe:
					// A range is cleared once its last wave of targets is down.
					case GameMode.FixTarget:
					case GameMode.BodyTarget:
					case GameMode.Barrel:
					case GameMode.Bottle:
						gameResult = GAME_RESULT.LEVEL_CLEAR;
						doGameOver ();
						break;
					case GameMode.Boss:
					case GameMode.Survival:
					case GameMode.Hostage:
					case GameMode.Hunting:
					case GameMode.Assault:
						prepareGenerateHuntingUnlimitedNpc ();
						currentWaveIndex = unlimitedWaveIdx;
						setNextWave (false);
						break;
					case GameMode.VIP:
						break;
					}
				}
			}else
			{
				// Until a wave can advance, its timer runs and spawning continues.
				wavePassTime += Time.deltaTime;
				generateNpcCheck (false);

				////////////////// Teaching ////////////////////
				if( ConstInstance.isTeaching() )
				{
					// Steps 0, 1 and 3 show on waves 1 or 2 once the current NPC type is 0 or
					// spawning is done, with steps 1 and 3 only in sub level 0, and they return
					// early. Sub levels 1 and 2 show step 1 based on the next NPC type and do not
					// return.
					if( currentWaveIndex == 1 
					   && gameTeachHandler.getTeachStep() == 0
					   && (currentNPCType == 0 || generateNpcCount == 0) )
					{
						gameTeachHandler.showGameTeach (true, ConstInstance.teachingSubLevel, gameTeachHandler.getTeachStep ());
						return;
					}
					else 	if( currentWaveIndex == 1 
					         && gameTeachHandler.getTeachStep() == 1
					         && (currentNPCType == 0 || generateNpcCount == 0) )
					{
						if (ConstInstance.teachingSubLevel == 0)
						{
							gameTeachHandler.showGameTeach (true, ConstInstance.teachingSubLevel, gameTeachHandler.getTeachStep ());
							return;
						}
					}else 	if( currentWaveIndex == 2 
					      && gameTeachHandler.getTeachStep() == 3
					      && (currentNPCType == 0 || generateNpcCount == 0) )
					{
						if (ConstInstance.teachingSubLevel == 0)
						{
							gameTeachHandler.showGameTeach (true, ConstInstance.teachingSubLevel, gameTeachHandler.getTeachStep ());
							return ;
						}
					}else if( gameTeachHandler.getTeachStep() == 1 
						&& nextNPCType == 3
						&& ConstInstance.teachingSubLevel == 1 )
						gameTeachHandler.showGameTeach (true, ConstInstance.teachingSubLevel, gameTeachHandler.getTeachStep ());
					else if( gameTeachHandler.getTeachStep() == 1 
					        && nextNPCType == 2
					        && ConstInstance.teachingSubLevel == 2 )
						gameTeachHandler.showGameTeach (true, ConstInstance.teachingSubLevel, gameTeachHandler.getTeachStep ());
				}
			} 
			break;
			
		// realtimeSinceStartup is not scaled by timeScale, so the game-over wait runs at the same
		// speed during slow motion.
		case GAME_STATUS_GAMEOVER:
			//Wait some second for gameover or game clear
			if (Time.realtimeSinceStartup > gameOverTimePass + gameOverTimePeriod &&
			    myShowStageLevelObject == null)
			{
				if (Debug.isDebugBuild)
					Debug.Log (" GameOver !!!");
				
				//Hide fail mask
				if (gui_failMask)
					gui_failMask.SetActive (false);
				
				// The status changes first, so this block runs only once.
				gameStatus = GAME_STATUS_RESULT;
				
					int[] result = playerInfo.getResult ();
					
					switch (ConstInstance.gameMode)
					{
					case GameMode.Campaign:
					case GameMode.Snipe:
					case GameMode.Assault:
					case GameMode.Survival:
						break;
					case GameMode.Boss:
						// Remaining boss time is stored as whole seconds, floored at zero: 12.7
						// becomes 12 and -0.3 becomes 0.
						result[8] = (int)Mathf.Max (0, timeLeft);
						break;
					case GameMode.Hostage:
						result[2] = hostageSaveCount;
						break;
					case GameMode.VIP:
						result[2] = (int)Mathf.Max (0, ai_VIP.getHP ());
						break;
					case GameMode.Hunting:
						result[2] = huntingMeat;
						bestHuntingCombo = Mathf.Max (bestHuntingCombo, currentHuntingCombo);
						// Hunting keeps the larger of the best and current combo before reporting
						// it.
						result[0] = bestHuntingCombo;//Set carry forward to calculate combo bonus in GameResultHandler
						break;
					}
					gameResultHandler.updateResults (result, gameResult == GAME_RESULT.LEVEL_FAIL);
		
				//Hide game panel
				NGUITools.SetActive (gamePanel.gameObject, false);
				
				setPause (true);
				clearAnimatedNGUI ();

				// Weapon mode 1 is saved as the secondary weapon setting for later scenes.
				ConstInstance.useSecondaryWeapon = inputControl.getWeaponMode () == 1;
				if (Debug.isDebugBuild)
					Debug.Log ("inputControl.getWeaponMode()=" + inputControl.getWeaponMode ()); 
				// A skipped revive resets the level and loads the gun shop on its upgrade page,
				// using tab 1 for weapon mode 1 and tab 0 otherwise; other outcomes show the
				// result screen and its pop-up checks.
				if (reviveState == REVIVE_STATE.REVIVE_SKIP) {						

					reset ();

					ConstInstance.openStorefromGame = true;
					
					ConstInstance.openUpgradingPage = true;
					ConstInstance.GunShopUpgradeTabIndex = (inputControl.getWeaponMode () == 1) ? 1 : 0;
					
					ConstInstance.instance.levelLoadFade.FadeAndLoadLevel ("GunShop", true);

				} else {
					gameResultHandler.showGameResult (true);
					
					//Show rate dialog or not
					gameResultHandler.checkUnlockPopUp ();	
					gameResultHandler.checkRatingPopUp ();	
					gameResultHandler.checkTrialPopUp ();
				}
			}		
			break;
			
		case GAME_STATUS_RESULT:
			//showing game result widget
			break;
			
		case GAME_STATUS_PAUSE:
			if (isPause)
				return;
			break;
		case GAME_STATUS_SLOWMOTION:
			// While asking to revive, askReviveTimeCnt is a real-time deadline: once it passes,
			// the revive is cancelled. Before that, the game pauses once now is past deadline −
			// askReviveTime + 0.5; with a deadline of 105 and askReviveTime 5, that happens after
			// 100.5. The ready, fail and skip states end the game.
			if (reviveState == REVIVE_STATE.REVIVE_ASK)
			{
				if (!ConstInstance.useVELNENO_IAP)
				{
					if (askReviveTimeCnt < Time.realtimeSinceStartup)
						doReviveCancel ();
					else
						if (!isPaused () && askReviveTimeCnt < Time.realtimeSinceStartup + askReviveTime - 0.5f)
							setPause (true);
				}
			}else
			if (reviveState == REVIVE_STATE.REVIVE_READY ||
			         reviveState == REVIVE_STATE.REVIVE_FAIL ||
			         reviveState == REVIVE_STATE.REVIVE_SKIP)
				doGameOver ();
			
			break;
		}
	}
}
