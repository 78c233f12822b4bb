using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The game's design tables. Per-locale tables have one row for each Local.
/// </summary>
public partial class LevelData
{
	/// <summary>[Local][0] title, [1] text of the title screen's cloud-save question.</summary>
	public static string[][] CloudSaveCheckString = new string[][] {
		new string[] { "Cloud Save", "Sign in to Google Play Games to keep your progress in the cloud?" },
		new string[] { "Cloud Save", "Sign in to Google Play Games to keep your progress in the cloud?" },
		new string[] { "Cloud Save", "Sign in to Google Play Games to keep your progress in the cloud?" },
		new string[] { "Cloud Save", "Sign in to Google Play Games to keep your progress in the cloud?" },
		new string[] { "Cloud Save", "Sign in to Google Play Games to keep your progress in the cloud?" },
	};

	/// <summary>
	/// Gives the index fields of LevelData.cs their values. It runs after every field initialiser
	/// of the class, so no table below may read these fields while it is built.
	/// </summary>
	static LevelData()
	{
		BossIconHELICOPTER = (int)BossIcon.HELICOPTER;
		MODELcharacter_01_01_01 = (int)MODEL.character_01_01_01;
		EQUIPMENT_COLT_ANACONDA = EQ_REVOLVER;
		PROFILE_PISTOL_01 = (int)PROFILE.PISTOL_01;
		BOSS_S_E_CTL_IDX = 1;
		SKILL_VALUE1 = ITEM_COL_SKILL_VALUE;
		ITEM_LARGE_TEXTURE = ITEM_COL_LARGE_TEXTURE;
	}

	static T[] everyLocal<T>(T english)
	{
		return new T[] { english, english, english, english, english };
	}

	//==================================================================================
	//  Levels. Main level 0 is the training level (one sub-level); mains 1..3 are the campaign
	//  stages, five sub-levels each, the last of each against a boss.

	/// <summary>
	/// [main][sub]: [0],[1],[2] the total score for 1, 2 and 3 stars; [3] cash paid per star; [4]
	/// kill (or rescue) weight, [5] weight of each accuracy point above 30, [6] weight of each
	/// shot fired, [7] weight of each HP point left; [8] coins that unlock the main level (read
	/// from sub-level 0).
	/// </summary>
	public static int[][][] EvaluateScore = new int[][][] {
		new int[][] {
			new int[] { 500, 1000, 1500, 20, 100, 20, -1, 5, 0 },
		},
		new int[][] {
			new int[] { 1000, 2000, 3000, 30, 100, 20, -1, 10, 0 },
			new int[] { 1100, 2200, 3300, 30, 100, 20, -1, 10, 0 },
			new int[] { 1200, 2400, 3600, 30, 100, 20, -1, 10, 0 },
			new int[] { 1300, 2600, 3900, 30, 100, 20, -1, 10, 0 },
			new int[] { 1400, 2800, 4200, 30, 100, 20, -1, 10, 0 },
		},
		new int[][] {
			new int[] { 1600, 3200, 4800, 40, 120, 20, -1, 10, 30 },
			new int[] { 1700, 3400, 5100, 40, 120, 20, -1, 10, 30 },
			new int[] { 1800, 3600, 5400, 40, 120, 20, -1, 10, 30 },
			new int[] { 1900, 3800, 5700, 40, 120, 20, -1, 10, 30 },
			new int[] { 2000, 4000, 6000, 40, 120, 20, -1, 10, 30 },
		},
		new int[][] {
			new int[] { 2200, 4400, 6600, 50, 150, 20, -1, 10, 60 },
			new int[] { 2300, 4600, 6900, 50, 150, 20, -1, 10, 60 },
			new int[] { 2400, 4800, 7200, 50, 150, 20, -1, 10, 60 },
			new int[] { 2500, 5000, 7500, 50, 150, 20, -1, 10, 60 },
			new int[] { 2600, 5200, 7800, 50, 150, 20, -1, 10, 60 },
		},
	};

	/// <summary>[main] stars needed to open the main level.</summary>
	public static int[] CampaignUnlockStars = new int[] { 0, 0, 10, 25 };

	/// <summary>[main] {first, second} safe-house item kind (0..6) the level drops, or -1.</summary>
	public static int[][] SafeHouseLevelDrop = new int[][] {
		new int[] { -1, -1 },
		new int[] { 0, 1 },
		new int[] { 2, 3 },
		new int[] { 4, 5 },
	};

	/// <summary>Width of one NPC slot in a level row: the columns NPC_MODEL..NPC_MONEY.</summary>
	const int NPC_SLOT_WIDTH = 14;

	static readonly int[] NO_SWAVE = new int[] { 0, 0, 0, 0, 0, 0, 0 };

	/// <summary>
	/// One level row (LEVEL_DATA_COL): head holds LEVEL_GAME_MODE..WAVE_INTERVAL_TIME (0..12), then
	/// comes NPC_TYPE_COUNT (13), then NPC_TYPE_COUNT slots of 14 columns in the order
	/// NPC_MODEL..NPC_MONEY (slot s, column c at 14 + s * 14 + c - 14), then the 7 SWAVE_* columns.
	/// </summary>
	static int[] level(int[] head, int[] swave, params int[][] slots)
	{
		int[] row = new int[head.Length + 1 + slots.Length * NPC_SLOT_WIDTH + swave.Length];
		head.CopyTo(row, 0);
		row[(int)LEVEL_DATA_COL.NPC_TYPE_COUNT] = slots.Length;
		for (int i = 0; i < slots.Length; i++)
			slots[i].CopyTo(row, (int)LEVEL_DATA_COL.NPC_MODEL + i * NPC_SLOT_WIDTH);
		swave.CopyTo(row, (int)LEVEL_DATA_COL.NPC_MODEL + slots.Length * NPC_SLOT_WIDTH);
		return row;
	}

	// Head: mode, dynamic, pass value 1, pass value 2, waves, models alive, weight alive, seconds
	// between spawns, least seconds a wave lasts, % on fixed points, overlap count, % that aim at
	// hostages, seconds between waves.
	// Pass values: Hostage = hostages to save, hostages lost that fail it; VIP = escort distance,
	// VIP HP; Hunting = meat to collect, prey that may escape; Survival, Boss, Assault = seconds.
	// Slot: model, animator, right equipment, left equipment, profile, point kind (NPC_TYPE), first
	// wave, attack, HP, count a wave, count in all, weight, score, money.
	static int[][][] LevelTable = new int[][][] {
		new int[][] {
			level(new int[] { (int)GameMode.Training, 0, 0, 0, 3, 3, 6, 3, 10, 50, 1, 0, 3 }, NO_SWAVE,
				new int[] { (int)MODEL.character_02_02_01, ANI_PISTOL, EQ_PISTOL, -1, (int)PROFILE.PISTOL_01, (int)NPC_TYPE.SHORT, 0, 2, 60, 2, 6, 1, 50, 10 },
				new int[] { (int)MODEL.character_01_01_01, ANI_ASSAULT, EQ_RIFLE, -1, (int)PROFILE.ASSAULT_01, (int)NPC_TYPE.MIDDLE, 1, 3, 80, 1, 3, 1, 80, 15 }),
		},
		new int[][] {
			level(new int[] { (int)GameMode.Campaign, 0, 0, 0, 4, 4, 8, 2, 15, 50, 2, 0, 3 }, NO_SWAVE,
				new int[] { (int)MODEL.character_02_02_01, ANI_PISTOL, EQ_PISTOL, -1, (int)PROFILE.PISTOL_01, (int)NPC_TYPE.SHORT, 0, 3, 80, 2, 8, 1, 60, 12 },
				new int[] { (int)MODEL.character_01_01_01, ANI_ASSAULT, EQ_RIFLE, -1, (int)PROFILE.ASSAULT_01, (int)NPC_TYPE.MIDDLE, 0, 4, 100, 2, 8, 1, 100, 20 }),
			level(new int[] { (int)GameMode.Survival, 0, 90, 0, 5, 5, 10, 2, 15, 50, 2, 0, 2 }, NO_SWAVE,
				new int[] { (int)MODEL.character_01_01_01, ANI_ASSAULT, EQ_RIFLE, -1, (int)PROFILE.ASSAULT_01, (int)NPC_TYPE.MIDDLE, 0, 4, 110, 3, 15, 1, 100, 20 },
				new int[] { (int)MODEL.character_04_01_01, ANI_SNIPE, EQ_SNIPER, -1, (int)PROFILE.SNIPER_01, (int)NPC_TYPE.LONG, 1, 6, 90, 1, 4, 2, 150, 30 },
				new int[] { (int)MODEL.animal_03_01_01_duck, ANI_ANIMAL, -1, -1, (int)PROFILE.ANIMAL_08, (int)NPC_TYPE.ANIMAL_FLY, 0, 0, 30, 1, 5, 0, 0, 0 },
				new int[] { (int)MODEL.animal_01_01_01_dog, ANI_ANIMAL, -1, -1, (int)PROFILE.ANIMAL_06, (int)NPC_TYPE.ANIMAL_LAND, 0, 0, 30, 1, 5, 0, 0, 0 }),
			level(new int[] { (int)GameMode.Hostage, 0, 5, 3, 4, 4, 8, 2, 15, 50, 2, 30, 3 }, NO_SWAVE,
				new int[] { (int)MODEL.character_01_01_01, ANI_ASSAULT, EQ_RIFLE, -1, (int)PROFILE.ASSAULT_01, (int)NPC_TYPE.MIDDLE, 0, 4, 120, 2, 10, 1, 100, 20 },
				new int[] { (int)MODEL.hostage_01_01_01, ANI_HOSTAGE, -1, -1, (int)PROFILE.HOSTAGE_01, (int)NPC_TYPE.HOSTAGE, 0, 0, 50, 2, 8, 1, 0, 0 },
				new int[] { (int)MODEL.reporter_01_01_01, ANI_HOSTAGE, -1, -1, (int)PROFILE.CIVILIAN_01, (int)NPC_TYPE.CIVILIAN, 0, 0, 50, 2, 4, 1, -200, -50 }),
			level(new int[] { (int)GameMode.FixTarget, 0, 0, 0, 3, 3, 3, 1, 10, 100, 0, 0, 2 }, NO_SWAVE,
				new int[] { (int)MODEL.range_ttarget1_1, -1, -1, -1, -1, (int)NPC_TYPE.SHORT, 0, 0, 30, 3, 9, 1, 50, 5 }),
			level(new int[] { (int)GameMode.Boss, 0, 180, 0, 2, 3, 6, 3, 20, 50, 1, 0, 5 }, NO_SWAVE,
				new int[] { (int)MODEL.boss_terminator_01_01, ANI_M134, EQ_MINIGUN, -1, (int)PROFILE.BOSS_TERMINATOR_01, (int)NPC_TYPE.BOSS_TERMINATOR, 0, 8, 3000, 1, 1, 3, 2000, 300 },
				new int[] { (int)MODEL.character_01_01_01, ANI_ASSAULT, EQ_RIFLE, -1, (int)PROFILE.ASSAULT_02, (int)NPC_TYPE.MIDDLE, 1, 5, 130, 2, 6, 1, 100, 20 }),
		},
		new int[][] {
			level(new int[] { (int)GameMode.VIP, 1, 300, 500, 4, 4, 8, 2, 15, 50, 2, 50, 3 }, NO_SWAVE,
				new int[] { (int)MODEL.character_01_01_01, ANI_ASSAULT, EQ_ASSAULT, -1, (int)PROFILE.ASSAULT_02, (int)NPC_TYPE.MIDDLE, 0, 6, 140, 2, 10, 1, 110, 22 },
				new int[] { (int)MODEL.character_01_03_01, ANI_SHOTGUN, EQ_SHOTGUN, -1, (int)PROFILE.SHOTGUN_01, (int)NPC_TYPE.SHORT, 1, 8, 150, 1, 5, 1, 130, 25 }),
			level(new int[] { (int)GameMode.Hunting, 0, 30, 5, 3, 4, 8, 2, 15, 50, 2, 0, 3 }, new int[] { 1, 3, 3, 4, 2, 0, 0 },
				new int[] { (int)MODEL.animal_02_01_01_deer, ANI_ANIMAL, -1, -1, (int)PROFILE.ANIMAL_02, (int)NPC_TYPE.ANIMAL_LAND, 0, 0, 60, 2, 10, 1, 100, 10 },
				new int[] { (int)MODEL.animal_03_01_01_duck, ANI_ANIMAL, -1, -1, (int)PROFILE.ANIMAL_03, (int)NPC_TYPE.ANIMAL_FLY, 1, 0, 30, 2, 10, 1, 150, 15 }),
			level(new int[] { (int)GameMode.Snipe, 0, 0, 0, 4, 3, 6, 3, 15, 50, 2, 0, 3 }, NO_SWAVE,
				new int[] { (int)MODEL.character_04_01_01, ANI_SNIPE, EQ_SNIPER, -1, (int)PROFILE.SNIPER_02, (int)NPC_TYPE.LONG, 0, 9, 140, 2, 10, 2, 160, 32 },
				new int[] { (int)MODEL.reporter_01_01_01, ANI_HOSTAGE, -1, -1, (int)PROFILE.CIVILIAN_01, (int)NPC_TYPE.CIVILIAN, 0, 0, 50, 1, 4, 1, -200, -50 }),
			level(new int[] { (int)GameMode.BodyTarget, 0, 0, 0, 3, 3, 3, 1, 10, 100, 0, 0, 2 }, NO_SWAVE,
				new int[] { (int)MODEL.range_ttarget2_1, -1, -1, -1, -1, (int)NPC_TYPE.SHORT, 0, 0, 40, 3, 9, 1, 60, 6 }),
			level(new int[] { (int)GameMode.Boss, 0, 180, 0, 2, 3, 6, 3, 20, 50, 1, 0, 5 }, NO_SWAVE,
				new int[] { (int)MODEL.boss_ghostrider_02_01, ANI_PISTOL, EQ_SMG, EQ_SMG, (int)PROFILE.BOSS_GHOSTRIDER_01, (int)NPC_TYPE.BOSS_GHOSTRIDER, 0, 10, 4000, 1, 1, 3, 2500, 400 },
				new int[] { (int)MODEL.character_01_03_01, ANI_SHOTGUN, EQ_SHOTGUN, -1, (int)PROFILE.SHOTGUN_02, (int)NPC_TYPE.SHORT, 1, 9, 160, 2, 6, 1, 130, 25 }),
		},
		new int[][] {
			level(new int[] { (int)GameMode.Assault, 1, 120, 0, 5, 5, 10, 2, 15, 50, 3, 0, 2 }, NO_SWAVE,
				new int[] { (int)MODEL.character_01_02_01, ANI_ASSAULT, EQ_ASSAULT, -1, (int)PROFILE.ASSAULT_03, (int)NPC_TYPE.MIDDLE, 0, 8, 170, 3, 15, 1, 120, 25 },
				new int[] { (int)MODEL.character_03_02_01, ANI_GRENADE, EQ_GRENADE, -1, (int)PROFILE.GRENADE_01, (int)NPC_TYPE.GRENADE, 1, 12, 160, 1, 5, 2, 150, 30 },
				new int[] { (int)MODEL.machine_bmw_01_01_moto, ANI_PISTOL, EQ_SMG, -1, (int)PROFILE.MOTORCYCLE_01, (int)NPC_TYPE.MOTORCYCLE, 1, 6, 200, 1, 3, 2, 200, 40 },
				new int[] { (int)MODEL.machine_guntower_01_01, ANI_MACHINE, EQ_MACHINE_GUN, -1, (int)PROFILE.TOWER_GUN_01, (int)NPC_TYPE.TOWER, 0, 4, 300, 1, 1, 2, 250, 50 },
				new int[] { (int)MODEL.tower_cannon_01_01, ANI_MACHINE, EQ_CANNON, -1, (int)PROFILE.TOWER_CANNON_01, (int)NPC_TYPE.TOWER, 2, 10, 400, 1, 1, 3, 300, 60 }),
			level(new int[] { (int)GameMode.Campaign, 0, 0, 0, 5, 5, 10, 2, 15, 50, 3, 0, 3 }, NO_SWAVE,
				new int[] { (int)MODEL.character_09_01_01, ANI_SHOTGUN, EQ_SHOTGUN, -1, (int)PROFILE.MOLE_SHOTGUN_01, (int)NPC_TYPE.MOLE, 0, 10, 180, 2, 8, 1, 140, 28 },
				new int[] { (int)MODEL.character_01_02_01, ANI_ASSAULT, EQ_ASSAULT, -1, (int)PROFILE.ASSAULT_03, (int)NPC_TYPE.MIDDLE, 0, 9, 180, 2, 10, 1, 130, 26 },
				new int[] { (int)MODEL.explorer_01_01_01, ANI_HOSTAGE, -1, -1, (int)PROFILE.CIVILIAN_02, (int)NPC_TYPE.CIVILIAN, 1, 0, 50, 1, 4, 1, -200, -50 },
				new int[] { (int)MODEL.character_10_01_01, ANI_ASSAULT, EQ_ASSAULT, -1, (int)PROFILE.ASSAULT_04, (int)NPC_TYPE.SHORT, 0, 9, 180, 1, 3, 1, 130, 26 },
				new int[] { (int)MODEL.character_11_01_01, ANI_KIDNAPPER, EQ_PISTOL, -1, (int)PROFILE.KIDNAPPER_01, (int)NPC_TYPE.KIDNAPPER, 1, 8, 150, 1, 2, 2, 200, 40 },
				new int[] { (int)MODEL.character_06_01_01, ANI_SHIELD, EQ_PISTOL, EQ_SHIELD, (int)PROFILE.SHIELD_02, (int)NPC_TYPE.SHIELD, 1, 8, 200, 1, 3, 2, 180, 35 }),
			level(new int[] { (int)GameMode.Barrel, 0, 0, 0, 3, 3, 3, 1, 10, 100, 0, 0, 2 }, NO_SWAVE,
				new int[] { (int)MODEL.range_ttarget3_1, -1, -1, -1, -1, (int)NPC_TYPE.SHORT, 0, 0, 50, 3, 9, 1, 70, 7 }),
			level(new int[] { (int)GameMode.Bottle, 0, 0, 0, 3, 4, 4, 1, 10, 100, 0, 0, 2 }, NO_SWAVE,
				new int[] { (int)MODEL.jar_01, -1, -1, -1, -1, (int)NPC_TYPE.SHORT, 0, 0, 10, 4, 12, 1, 80, 8 }),
			level(new int[] { (int)GameMode.Boss, 0, 180, 0, 2, 3, 6, 3, 20, 50, 1, 0, 5 }, NO_SWAVE,
				new int[] { (int)MODEL.boss_ironman_01_01, ANI_SNIPE, EQ_HEAVY_SNIPER, -1, (int)PROFILE.BOSS_IRONMAN_01, (int)NPC_TYPE.BOSS_IRONMAN, 0, 12, 5000, 1, 1, 3, 3000, 500 },
				new int[] { (int)MODEL.character_01_02_01, ANI_ASSAULT, EQ_ASSAULT, -1, (int)PROFILE.ASSAULT_04, (int)NPC_TYPE.MIDDLE, 1, 10, 190, 2, 6, 1, 140, 28 }),
		},
	};

	/// <summary>The row of the selected level (ConstInstance.mainLevelSelectIndex, subLevelSelectIndex).</summary>
	public static int[] getLevelData()
	{
		return getLevelData(ConstInstance.mainLevelSelectIndex, ConstInstance.subLevelSelectIndex);
	}

	public static int[] getLevelData(int main, int sub)
	{
		return LevelTable[main][sub];
	}

	/// <summary>The NPC_TYPE mask of a slot's spawn points; 0 for a slot the row does not have.</summary>
	public static int getNpcPointKind(int[] levelData, int slot)
	{
		if (slot < 0 || slot >= levelData[(int)LEVEL_DATA_COL.NPC_TYPE_COUNT]) return 0;
		return levelData[(int)LEVEL_DATA_COL.NPC_POINT_KIND + slot * NPC_SLOT_WIDTH];
	}

	/// <summary>[Local][GameModeText][GameMode]: the mode's name, success and failure lines.</summary>
	public static string[][][] GameMode_Mission_Text = everyLocal(new string[][] {
		new string[] { "Campaign", "Survival", "Hostage Rescue", "VIP Escort", "Boss Fight", "Hunting", "Assault", "Sniper", "Training", "Fixed Targets", "Body Targets", "Barrels", "Bottles", "Coming Soon" },
		new string[] { "Area cleared!", "You survived!", "Hostages rescued!", "VIP escorted!", "Boss destroyed!", "Hunt complete!", "Base destroyed!", "Targets down!", "Training complete!", "Range cleared!", "Range cleared!", "Range cleared!", "Range cleared!", "Complete!" },
		new string[] { "Mission failed", "You fell", "Too many hostages lost", "The VIP is down", "The boss got away", "Too much prey escaped", "Assault failed", "Mission failed", "Training failed", "Time is up", "Time is up", "Time is up", "Time is up", "Failed" },
	});

	//==================================================================================
	//  NPC models, weapons, profiles and AI.

	// Animator indices, in the order of AnimatorData's controllers.
	const int ANI_ASSAULT = 0;
	const int ANI_HOSTAGE = 1;
	const int ANI_SNIPE = 2;
	const int ANI_ANIMAL = 3;
	const int ANI_PISTOL = 4;
	const int ANI_MACHINE = 5;
	const int ANI_SHOTGUN = 6;
	const int ANI_GRENADE = 7;
	const int ANI_MGL = 8;
	const int ANI_KIDNAPPER = 9;
	const int ANI_SHIELD = 11;
	const int ANI_M134 = 12;

	// EQUIPLIST rows.
	const int EQ_RIFLE = 0;
	const int EQ_SNIPER = 1;
	const int EQ_ASSAULT = 2;
	const int EQ_GRENADE = 3;
	const int EQ_SHIELD = 4;
	const int EQ_PISTOL = 5;
	const int EQ_SHOTGUN = 6;
	const int EQ_MACHINE_GUN = 7;
	const int EQ_SMG = 8;
	const int EQ_GRENADE_LAUNCHER = 9;
	const int EQ_MINIGUN = 10;
	const int EQ_ROCKET_LAUNCHER = 11;
	const int EQ_REVOLVER = 12;
	const int EQ_HEAVY_SNIPER = 15;
	const int EQ_CANNON = 16;
	const int EQ_PDW = 17;

	/// <summary>NPC weapon prefabs, loaded from the body's gunResPath.</summary>
	public static string[] EQUIPLIST = new string[] {
		"weapon_rifle", "weapon_sniper", "weapon_assault", "weapon_grenade", "weapon_shield", "weapon_pistol",
		"weapon_shotgun", "weapon_machine_gun", "weapon_smg", "weapon_grenade_launcher", "weapon_minigun", "weapon_rocket_launcher",
		"weapon_revolver", "weapon_heavy_pistol", "weapon_whiskey", "weapon_heavy_sniper", "weapon_cannon", "weapon_pdw",
	};

	public const int EQUIPMENT_DESERT_EAGLE = 13;
	public const int EQUIPMENT_WHISKEY = 14;

	public const int MODELcharacter_06_03_01 = (int)MODEL.character_06_03_01;
	public const int MODELcharacter_11_01_01 = (int)MODEL.character_11_01_01;

	/// <summary>[MODEL] {prefab under "Prefab/npc/", model index, texture index}.</summary>
	public static object[][] MODELLIST = new object[][] {
		new object[] { "character_01", 0, 0 },	// character_01_01_01
		new object[] { "character_01", 1, 0 },	// character_01_02_01
		new object[] { "character_01", 2, 0 },	// character_01_03_01
		new object[] { "character_01", 3, 0 },	// character_01_04_01
		new object[] { "character_01", 4, 0 },	// character_01_05_01
		new object[] { "character_02", 0, 0 },	// character_02_01_01
		new object[] { "character_02", 1, 0 },	// character_02_02_01
		new object[] { "character_02", 2, 0 },	// character_02_03_01
		new object[] { "character_02", 3, 0 },	// character_02_04_01
		new object[] { "character_03", 0, 0 },	// character_03_01_01
		new object[] { "character_03", 1, 0 },	// character_03_02_01
		new object[] { "character_03", 2, 0 },	// character_03_03_01
		new object[] { "character_04", 0, 0 },	// character_04_01_01
		new object[] { "character_04", 1, 0 },	// character_04_02_01
		new object[] { "character_04", 2, 0 },	// character_04_03_01
		new object[] { "character_05", 2, 0 },	// character_05_03_01
		new object[] { "character_06", 0, 0 },	// character_06_01_01
		new object[] { "character_06", 1, 0 },	// character_06_02_01
		new object[] { "character_06", 2, 0 },	// character_06_03_01
		new object[] { "character_08", 0, 0 },	// character_08_01_01
		new object[] { "hostage_01", 0, 0 },	// hostage_01_01_01_vip
		new object[] { "hostage_01", 0, 0 },	// hostage_01_01_01
		new object[] { "hostage_01", 1, 0 },	// hostage_01_02_01
		new object[] { "hostage_01", 2, 0 },	// hostage_01_03_01
		new object[] { "animal_01_dog", 0, 0 },	// animal_01_01_01_dog
		new object[] { "animal_02_deer", 0, 0 },	// animal_02_01_01_deer
		new object[] { "animal_03_duck", 0, 0 },	// animal_03_01_01_duck
		new object[] { "animal_04_owl", 0, 0 },	// animal_04_01_01_owl
		new object[] { "animal_05_condor", 0, 0 },	// animal_05_01_01_condor
		new object[] { "character_09", 0, 0 },	// character_09_01_01
		new object[] { "character_09", 0, 1 },	// character_09_01_02
		new object[] { "character_09", 0, 2 },	// character_09_01_03
		new object[] { "character_10", 0, 0 },	// character_10_01_01
		new object[] { "character_11", 0, 0 },	// character_11_01_01
		new object[] { "character_11", 1, 0 },	// character_11_02_01
		new object[] { "machine_bmw_01_moto", 0, 0 },	// machine_bmw_01_01_moto
		new object[] { "machine_bmw_01_moto", 1, 0 },	// machine_bmw_01_02_moto
		new object[] { "reporter_01", 0, 0 },	// reporter_01_01_01
		new object[] { "explorer_01", 0, 0 },	// explorer_01_01_01
		new object[] { "mechine_helicopter_01", 0, 0 },	// mechine_helicopter_01_01
		new object[] { "mechine_helicopter_01", 1, 0 },	// mechine_helicopter_01_02
		new object[] { "boss_terminator_01", 0, 0 },	// boss_terminator_01_01
		new object[] { "boss_ghostrider_02", 0, 0 },	// boss_ghostrider_02_01
		new object[] { "boss_ironman_01", 0, 0 },	// boss_ironman_01_01
		new object[] { "mechine_quadcopter_01", 0, 0 },	// mechine_quadcopter_01_01
		new object[] { "machine_guntower_01", 0, 0 },	// machine_guntower_01_01
		new object[] { "tower_cannon_01", 0, 0 },	// tower_cannon_01_01
		new object[] { "target_01", 0, 0 },	// target_01
		new object[] { "range_ttarget1", 0, 0 },	// range_ttarget1_1
		new object[] { "range_ttarget1", 1, 0 },	// range_ttarget1_2
		new object[] { "range_ttarget1", 2, 0 },	// range_ttarget1_3
		new object[] { "range_ttarget2", 0, 0 },	// range_ttarget2_1
		new object[] { "range_ttarget2", 1, 0 },	// range_ttarget2_2
		new object[] { "range_ttarget2", 2, 0 },	// range_ttarget2_3
		new object[] { "range_ttarget3", 0, 0 },	// range_ttarget3_1
		new object[] { "range_ttarget3", 1, 0 },	// range_ttarget3_2
		new object[] { "range_ttarget3", 2, 0 },	// range_ttarget3_3
		new object[] { "jar", 0, 0 },	// jar_01
		new object[] { "jar", 1, 0 },	// jar_02
		new object[] { "jar", 2, 0 },	// jar_03
		new object[] { "jar", 3, 0 },	// jar_04
	};

	/// <summary>
	/// [PROFILE] {UNIT_TYPE (a TPYE), AI_TYPE (= AI_DATA / 100), AI_DATA, FLASHED_ENABLED,
	/// FLASHED_TIME_MIN, FLASHED_TIME_REDUCTION, DAMAGE_REDUCTION (%)}, as PROFILE_COL.
	/// </summary>
	static int[][] NpcProfileData = new int[][] {
		new int[] { (int)TPYE.ARMY, 0, (int)AI_DATA.PISTOL_01, 1, 1, 0, 0 },	// PISTOL_01
		new int[] { (int)TPYE.ARMY, 0, (int)AI_DATA.PISTOL_02, 1, 1, 1, 0 },	// PISTOL_02
		new int[] { (int)TPYE.ARMY, 0, (int)AI_DATA.PISTOL_03, 1, 1, 2, 0 },	// PISTOL_03
		new int[] { (int)TPYE.ARMY, 0, (int)AI_DATA.PISTOL_04, 1, 1, 3, 0 },	// PISTOL_04
		new int[] { (int)TPYE.ARMY, 0, (int)AI_DATA.PISTOL_05, 1, 1, 4, 0 },	// PISTOL_05
		new int[] { (int)TPYE.ARMY, 0, (int)AI_DATA.ASSAULT_01, 1, 1, 0, 0 },	// ASSAULT_01
		new int[] { (int)TPYE.ARMY, 0, (int)AI_DATA.ASSAULT_02, 1, 1, 1, 0 },	// ASSAULT_02
		new int[] { (int)TPYE.ARMY, 0, (int)AI_DATA.ASSAULT_03, 1, 1, 2, 0 },	// ASSAULT_03
		new int[] { (int)TPYE.ARMY, 0, (int)AI_DATA.ASSAULT_04, 1, 1, 3, 0 },	// ASSAULT_04
		new int[] { (int)TPYE.ARMY, 0, (int)AI_DATA.ASSAULT_05, 1, 1, 4, 0 },	// ASSAULT_05
		new int[] { (int)TPYE.ARMY, 0, (int)AI_DATA.SNIPER_01, 1, 1, 0, 0 },	// SNIPER_01
		new int[] { (int)TPYE.ARMY, 0, (int)AI_DATA.SNIPER_02, 1, 1, 1, 0 },	// SNIPER_02
		new int[] { (int)TPYE.ARMY, 0, (int)AI_DATA.SNIPER_03, 1, 1, 2, 0 },	// SNIPER_03
		new int[] { (int)TPYE.ARMY, 0, (int)AI_DATA.SNIPER_04, 1, 1, 3, 0 },	// SNIPER_04
		new int[] { (int)TPYE.ARMY, 0, (int)AI_DATA.SNIPER_05, 1, 1, 4, 0 },	// SNIPER_05
		new int[] { (int)TPYE.ARMY, 0, (int)AI_DATA.SHOTGUN_01, 1, 1, 0, 0 },	// SHOTGUN_01
		new int[] { (int)TPYE.ARMY, 0, (int)AI_DATA.SHOTGUN_02, 1, 1, 1, 0 },	// SHOTGUN_02
		new int[] { (int)TPYE.ARMY, 0, (int)AI_DATA.SHOTGUN_03, 1, 1, 2, 0 },	// SHOTGUN_03
		new int[] { (int)TPYE.ARMY, 0, (int)AI_DATA.SHOTGUN_04, 1, 1, 3, 0 },	// SHOTGUN_04
		new int[] { (int)TPYE.ARMY, 0, (int)AI_DATA.SHOTGUN_05, 1, 1, 4, 0 },	// SHOTGUN_05
		new int[] { (int)TPYE.ARMY, 0, (int)AI_DATA.GRENADE_01, 1, 1, 0, 0 },	// GRENADE_01
		new int[] { (int)TPYE.ARMY, 0, (int)AI_DATA.GRENADE_02, 1, 1, 1, 0 },	// GRENADE_02
		new int[] { (int)TPYE.ARMY, 0, (int)AI_DATA.GRENADE_03, 1, 1, 2, 0 },	// GRENADE_03
		new int[] { (int)TPYE.ARMY, 0, (int)AI_DATA.GRENADE_04, 1, 1, 3, 0 },	// GRENADE_04
		new int[] { (int)TPYE.ARMY, 0, (int)AI_DATA.GRENADE_05, 1, 1, 4, 0 },	// GRENADE_05
		new int[] { (int)TPYE.MACHINE, 1, (int)AI_DATA.MOTORCYCLE_01, 0, 0, 0, 20 },	// MOTORCYCLE_01
		new int[] { (int)TPYE.ARMY, 2, (int)AI_DATA.MOTOR_RIDER_01, 1, 1, 0, 0 },	// MOTOR_RIDER_01
		new int[] { (int)TPYE.ARMY, 3, (int)AI_DATA.MOTOR_GUNNER_01, 1, 1, 0, 0 },	// MOTOR_GUNNER_01
		new int[] { (int)TPYE.ARMY, 4, (int)AI_DATA.KIDNAPPER_01, 1, 1, 0, 0 },	// KIDNAPPER_01
		new int[] { (int)TPYE.HOSTAGE, 7, (int)AI_DATA.HOSTAGE_KIDNAPPED_01, 0, 0, 0, 0 },	// HOSTAGE_KIDNAPPED_01
		new int[] { (int)TPYE.HOSTAGE, 7, (int)AI_DATA.HOSTAGE_01, 0, 0, 0, 0 },	// HOSTAGE_01
		new int[] { (int)TPYE.ARMY, 5, (int)AI_DATA.SHIELD_02, 1, 1, 1, 50 },	// SHIELD_02
		new int[] { (int)TPYE.ARMY, 5, (int)AI_DATA.SHIELD_04, 1, 1, 1, 50 },	// SHIELD_04
		new int[] { (int)TPYE.HOSTAGE, 8, (int)AI_DATA.VIP_01, 0, 0, 0, 0 },	// VIP_01
		new int[] { (int)TPYE.CIVILIAN, 6, (int)AI_DATA.ANIMAL_01, 0, 0, 0, 0 },	// ANIMAL_01
		new int[] { (int)TPYE.CIVILIAN, 6, (int)AI_DATA.ANIMAL_02, 0, 0, 0, 0 },	// ANIMAL_02
		new int[] { (int)TPYE.FLY, 6, (int)AI_DATA.ANIMAL_03, 0, 0, 0, 0 },	// ANIMAL_03
		new int[] { (int)TPYE.FLY, 6, (int)AI_DATA.ANIMAL_04, 0, 0, 0, 0 },	// ANIMAL_04
		new int[] { (int)TPYE.FLY, 6, (int)AI_DATA.ANIMAL_05, 0, 0, 0, 0 },	// ANIMAL_05
		new int[] { (int)TPYE.ITEMDROP, 6, (int)AI_DATA.ANIMAL_06, 0, 0, 0, 0 },	// ANIMAL_06
		new int[] { (int)TPYE.ITEMDROP, 6, (int)AI_DATA.ANIMAL_07, 0, 0, 0, 0 },	// ANIMAL_07
		new int[] { (int)TPYE.ITEMDROP, 6, (int)AI_DATA.ANIMAL_08, 0, 0, 0, 0 },	// ANIMAL_08
		new int[] { (int)TPYE.CIVILIAN, 9, (int)AI_DATA.CIVILIAN_01, 0, 0, 0, 0 },	// CIVILIAN_01
		new int[] { (int)TPYE.CIVILIAN, 9, (int)AI_DATA.CIVILIAN_02, 0, 0, 0, 0 },	// CIVILIAN_02
		new int[] { (int)TPYE.FLY, 10, (int)AI_DATA.HELICOPTER_01, 0, 0, 0, 20 },	// HELICOPTER_01
		new int[] { (int)TPYE.FLY, 10, (int)AI_DATA.HELICOPTER_02, 0, 0, 0, 20 },	// HELICOPTER_02
		new int[] { (int)TPYE.BOSS, 11, (int)AI_DATA.HELICOPTER_BOSS_01, 0, 0, 0, 30 },	// HELICOPTER_BOSS_01
		new int[] { (int)TPYE.BOSS, 11, (int)AI_DATA.HELICOPTER_BOSS_02, 0, 0, 0, 30 },	// HELICOPTER_BOSS_02
		new int[] { (int)TPYE.BOSS, 12, (int)AI_DATA.BOSS_TERMINATOR_01, 0, 0, 0, 30 },	// BOSS_TERMINATOR_01
		new int[] { (int)TPYE.BOSS, 12, (int)AI_DATA.BOSS_TERMINATOR_02, 0, 0, 0, 30 },	// BOSS_TERMINATOR_02
		new int[] { (int)TPYE.BOSS, 13, (int)AI_DATA.BOSS_GHOSTRIDER_01, 0, 0, 0, 30 },	// BOSS_GHOSTRIDER_01
		new int[] { (int)TPYE.BOSS, 13, (int)AI_DATA.BOSS_GHOSTRIDER_02, 0, 0, 0, 30 },	// BOSS_GHOSTRIDER_02
		new int[] { (int)TPYE.FLY, 15, (int)AI_DATA.QUADCOPTER_01, 0, 0, 0, 20 },	// QUADCOPTER_01
		new int[] { (int)TPYE.FLY, 15, (int)AI_DATA.QUADCOPTER_02, 0, 0, 0, 20 },	// QUADCOPTER_02
		new int[] { (int)TPYE.FLY, 15, (int)AI_DATA.QUADCOPTER_MULTI_01, 0, 0, 0, 20 },	// QUADCOPTER_MULTI_01
		new int[] { (int)TPYE.MACHINE, 16, (int)AI_DATA.TOWER_GUN_01, 0, 0, 0, 20 },	// TOWER_GUN_01
		new int[] { (int)TPYE.MACHINE, 16, (int)AI_DATA.TOWER_GUN_02, 0, 0, 0, 20 },	// TOWER_GUN_02
		new int[] { (int)TPYE.MACHINE, 16, (int)AI_DATA.TOWER_CANNON_01, 0, 0, 0, 20 },	// TOWER_CANNON_01
		new int[] { (int)TPYE.MACHINE, 16, (int)AI_DATA.TOWER_CANNON_02, 0, 0, 0, 20 },	// TOWER_CANNON_02
		new int[] { (int)TPYE.ARMY, 17, (int)AI_DATA.MOLE_SHOTGUN_01, 1, 1, 1, 0 },	// MOLE_SHOTGUN_01
		new int[] { (int)TPYE.ARMY, 17, (int)AI_DATA.MOLE_ASSAULT_01, 1, 1, 1, 0 },	// MOLE_ASSAULT_01
		new int[] { (int)TPYE.BOSS, 14, (int)AI_DATA.BOSS_IRONMAN_01, 0, 0, 0, 30 },	// BOSS_IRONMAN_01
		new int[] { (int)TPYE.BOSS, 14, (int)AI_DATA.BOSS_IRONMAN_02, 0, 0, 0, 30 },	// BOSS_IRONMAN_02
	};

	public static int[] getNpcProfileData(int profile)
	{
		return NpcProfileData[profile];
	}

	// Action ids in the attack lists. AIAnimation_Enemy and the AIAnimation_Boss_* classes (not
	// written yet) must give these numbers to ANIMATION_ATTACK, ANIMATION_RWEAPON_ATTACK and
	// ANIMATION_LWEAPON_ATTACK, which the AI compares with them.
	const float ACT_ATTACK = 8f;
	const float ACT_RWEAPON_ATTACK = 10f;
	const float ACT_LWEAPON_ATTACK = 12f;

	/// <summary>An attack action {action, second it fires, stage hit code, hit chance, seconds}.</summary>
	static UnityScript.Lang.Array attack(float action, float hitChance)
	{
		return new UnityScript.Lang.Array(new object[] { action, 0.2f, 1f, hitChance, 0.5f });
	}

	/// <summary>One AI mode: {parameters, wait actions, attack actions}.</summary>
	static object[] mode(float[] parameters, params UnityScript.Lang.Array[] attacks)
	{
		return new object[] { parameters, new UnityScript.Lang.Array[0], attacks };
	}

	/// <summary>
	/// A soldier's four modes, one per EnemyAI_Type flag in bit order: LIFT {lift speed, wait,
	/// period, attacks, loops, hostage chance}, MOVING {speed, the same}, RUNNING_ATTACK {speed,
	/// wait, period, attacks, loops, run-attackers at once}, AWAKE {wait, period, attacks, loops,
	/// hostage chance}.
	/// </summary>
	static object[] soldier(float period, int tier)
	{
		float wait = 2f - 0.25f * tier;
		float count = 2 + tier / 2;
		float loops = 2 + tier / 2;
		float hostage = 20f + 10f * tier;
		UnityScript.Lang.Array shot = attack(ACT_ATTACK, 0.3f + 0.1f * tier);
		return new object[] {
			mode(new float[] { 2f, wait, period, count, loops, hostage }, shot),
			mode(new float[] { 2f, wait, period, count, loops, hostage }, shot),
			mode(new float[] { 4f, wait, period, count, loops, 2f }, shot),
			mode(new float[] { wait, period, count, loops, hostage }, shot),
		};
	}

	static object[] soldiers(float period)
	{
		return new object[] { soldier(period, 0), soldier(period, 1), soldier(period, 2), soldier(period, 3), soldier(period, 4) };
	}

	static object[] one(float[] parameters, float hitChance)
	{
		return new object[] { mode(parameters, attack(ACT_ATTACK, hitChance)) };
	}

	/// <summary>
	/// [AI_DATA / 100][AI_DATA % 100] the modes of that AI; each mode is {float[] parameters,
	/// wait actions, attack actions}, the actions being UnityScript Arrays of floats.
	/// </summary>
	public static object[][][] NPC_AI_DATA = new object[][][] {
		// 0: pistol, assault, sniper, shotgun and grenade soldiers, five tiers each
		concat(soldiers(1f), soldiers(1.2f), soldiers(2.5f), soldiers(1.4f), soldiers(2f)),
		// 1: motorcycle and 4: kidnapper, who come in as lifts do (AI_ENEMY_LIFT) {lift speed, wait,
		// period, attacks, loops, hostage chance}; 2: rider, 3: gunner {wait, period, attacks, loops, hostage chance}
		new object[][] { one(new float[] { 1f, 1f, 1.2f, 2f, 2f, 0f }, 0.3f), one(new float[] { 1f, 1f, 1.2f, 2f, 2f, 0f }, 0.4f) },
		new object[][] { one(new float[] { 1.5f, 1.2f, 2f, 2f, 0f }, 0.3f), one(new float[] { 1.5f, 1.2f, 2f, 2f, 0f }, 0.4f) },
		new object[][] { one(new float[] { 1.5f, 1.2f, 2f, 2f, 0f }, 0.3f), one(new float[] { 1.5f, 1.2f, 2f, 2f, 0f }, 0.4f) },
		new object[][] { one(new float[] { 1.5f, 1.5f, 1.2f, 2f, 2f, 0f }, 0.3f), one(new float[] { 1.5f, 1.5f, 1.2f, 2f, 2f, 0f }, 0.4f) },
		// 5: shield, one mode per EnemyAI_Type_Shield flag {speed, wait, period, attacks, loops, hostage chance}
		new object[][] {
			new object[] { mode(new float[] { 1f, 2f, 1.5f, 2f, 2f, 0f }, attack(ACT_ATTACK, 0.3f)), mode(new float[] { 1f, 2f, 1.5f, 2f, 2f, 0f }, attack(ACT_ATTACK, 0.3f)), mode(new float[] { 1f, 2f, 1.5f, 2f, 2f, 0f }, attack(ACT_ATTACK, 0.3f)) },
			new object[] { mode(new float[] { 1f, 1.5f, 1.5f, 3f, 2f, 0f }, attack(ACT_ATTACK, 0.4f)), mode(new float[] { 1f, 1.5f, 1.5f, 3f, 2f, 0f }, attack(ACT_ATTACK, 0.4f)), mode(new float[] { 1f, 1.5f, 1.5f, 3f, 2f, 0f }, attack(ACT_ATTACK, 0.4f)) },
		},
		// 6: animals {1 = may be hunted, 1 = flies, speed left, speed right, speed, flee left, flee right, flee}
		new object[][] {
			one(new float[] { 1f, 0f, 4f, 4f, 4f, 7f, 7f, 7f }, 0f),
			one(new float[] { 1f, 0f, 3f, 3f, 3f, 6f, 6f, 6f }, 0f),
			one(new float[] { 1f, 1f, 3f, 3f, 3f, 6f, 6f, 6f }, 0f),
			one(new float[] { 1f, 1f, 2.5f, 2.5f, 2.5f, 5f, 5f, 5f }, 0f),
			one(new float[] { 1f, 1f, 2f, 2f, 2f, 4f, 4f, 4f }, 0f),
			one(new float[] { 0f, 0f, 4f, 4f, 4f, 7f, 7f, 7f }, 0f),
			one(new float[] { 0f, 0f, 3f, 3f, 3f, 6f, 6f, 6f }, 0f),
			one(new float[] { 0f, 1f, 3f, 3f, 3f, 6f, 6f, 6f }, 0f),
		},
		// 7: hostage, 8: VIP {walk speed, run speed, seconds running after a hit, seconds scared, withdraw speed}
		new object[][] { one(new float[] { 1.5f, 3f, 2f, 3f, 3f }, 0f), one(new float[] { 1.5f, 3f, 2f, 3f, 3f }, 0f) },
		new object[][] { one(new float[] { 1f, 2.5f, 2f, 3f, 3f }, 0f), one(new float[] { 1.2f, 2.5f, 2f, 3f, 3f }, 0f) },
		// 9: civilian {speed left, speed right, speed, actions}
		new object[][] { one(new float[] { 1.5f, 1.5f, 1.5f, 3f }, 0f), one(new float[] { 2f, 2f, 2f, 3f }, 0f) },
		// 10: helicopter, two modes, the second running attacks {speed, wait, period, attacks, loops, run-attackers at once}
		new object[][] {
			new object[] { mode(new float[] { 5f, 2f, 2f, 3f, 3f, 1f }, attack(ACT_ATTACK, 0.4f)), mode(new float[] { 8f, 1f, 2f, 2f, 2f, 1f }, attack(ACT_ATTACK, 0.4f)) },
			new object[] { mode(new float[] { 5f, 2f, 2f, 3f, 3f, 1f }, attack(ACT_ATTACK, 0.5f)), mode(new float[] { 8f, 1f, 2f, 2f, 2f, 2f }, attack(ACT_ATTACK, 0.5f)) },
		},
		// 11: helicopter boss, 12: terminator, 13: ghost rider, 14: iron man: three modes, one per
		// weapon step; [5] is the HP % that ends the step. 11 and 13 {forward speed, withdraw
		// speed, wait, period, attacks, step HP %, interrupt damage or grenade damage to the player,
		// idle seconds, loops or grenade damage to NPCs, reload seconds, weapon damage}
		new object[][] {
			boss(new float[] { 5f, 6f, 2f, 3f, 3f, 66f, 300f, 3f, 2f, 20f },
				new float[] { 5f, 6f, 2f, 3f, 3f, 33f, 25f, 60f, 2f, 20f },
				new float[] { 6f, 6f, 1.5f, 2.5f, 3f, 0f, 300f, 3f, 2f, 25f }),
			boss(new float[] { 5f, 6f, 2f, 3f, 3f, 66f, 300f, 3f, 2f, 25f },
				new float[] { 5f, 6f, 2f, 3f, 3f, 33f, 30f, 60f, 2f, 25f },
				new float[] { 6f, 6f, 1.5f, 2.5f, 3f, 0f, 300f, 3f, 2f, 30f }),
		},
		// 12 {forward speed, withdraw speed, wait, period, attacks, step HP %, interrupt damage or
		// rocket damage to the player, rocket damage to NPCs}
		new object[][] {
			boss(new float[] { 2f, 3f, 1.5f, 3f, 2f, 66f, 300f, 50f },
				new float[] { 2f, 3f, 1.5f, 2.5f, 2f, 33f, 20f, 50f },
				new float[] { 2f, 3f, 1.2f, 2.5f, 3f, 0f, 25f, 60f }),
			boss(new float[] { 2.5f, 3f, 1.5f, 3f, 2f, 66f, 300f, 60f },
				new float[] { 2.5f, 3f, 1.5f, 2.5f, 2f, 33f, 25f, 60f },
				new float[] { 2.5f, 3f, 1.2f, 2.5f, 3f, 0f, 30f, 70f }),
		},
		// 13
		new object[][] {
			boss(new float[] { 4f, 5f, 1f, 2f, 3f, 66f, 300f, 3f, 1.5f, 8f },
				new float[] { 4f, 5f, 1f, 2f, 2f, 33f, 300f, 3f, 1.5f, 15f },
				new float[] { 3f, 4f, 1.5f, 3f, 2f, 0f, 25f, 60f, 2f, 25f }),
			boss(new float[] { 4.5f, 5f, 1f, 2f, 3f, 66f, 300f, 3f, 1.5f, 10f },
				new float[] { 4.5f, 5f, 1f, 2f, 2f, 33f, 300f, 3f, 1.5f, 18f },
				new float[] { 3.5f, 4f, 1.5f, 3f, 2f, 0f, 30f, 70f, 2f, 30f }),
		},
		// 14 {speed, fast speed, wait, period, attacks, step HP %, interrupt damage or grenade damage
		// to the player, loops or grenade or weapon damage, idle seconds}
		new object[][] {
			boss(new float[] { 3f, 6f, 1.5f, 3f, 2f, 66f, 300f, 30f, 2f },
				new float[] { 3f, 6f, 1.5f, 3f, 2f, 33f, 25f, 60f, 2f },
				new float[] { 3f, 6f, 1f, 2f, 3f, 0f, 300f, 12f, 2f }),
			boss(new float[] { 3.5f, 6f, 1.5f, 3f, 2f, 66f, 300f, 35f, 2f },
				new float[] { 3.5f, 6f, 1.5f, 3f, 2f, 33f, 30f, 70f, 2f },
				new float[] { 3.5f, 6f, 1f, 2f, 3f, 0f, 300f, 15f, 2f }),
		},
		// 15: quadcopters, two modes as the helicopter; the multi quadcopter has one
		new object[][] {
			new object[] { mode(new float[] { 4f, 2f, 2f, 2f, 2f, 1f }, attack(ACT_ATTACK, 0.3f)), mode(new float[] { 6f, 1f, 2f, 2f, 2f, 1f }, attack(ACT_ATTACK, 0.3f)) },
			new object[] { mode(new float[] { 4f, 2f, 2f, 2f, 2f, 1f }, attack(ACT_ATTACK, 0.4f)), mode(new float[] { 6f, 1f, 2f, 2f, 2f, 2f }, attack(ACT_ATTACK, 0.4f)) },
			one(new float[] { 4f, 2f, 2f, 3f, 3f, 1f }, 0.4f),
		},
		// 16: gun towers and cannons {wait, period, attacks, loops, hostage chance}
		new object[][] { one(new float[] { 2f, 1.5f, 3f, 3f, 0f }, 0.3f), one(new float[] { 1.5f, 1.5f, 3f, 3f, 0f }, 0.4f), one(new float[] { 3f, 3f, 1f, 2f, 0f }, 0.5f), one(new float[] { 2.5f, 3f, 1f, 2f, 0f }, 0.6f) },
		// 17: moles {forward speed, withdraw speed, wait, period, attacks, loops, reload seconds, times it resurfaces}
		new object[][] { one(new float[] { 3f, 3f, 1f, 1.4f, 2f, 2f, 1.5f, 3f }, 0.4f), one(new float[] { 3f, 3f, 1f, 1.2f, 2f, 2f, 1.5f, 3f }, 0.4f) },
	};

	static object[][] concat(params object[][] groups)
	{
		int count = 0;
		foreach (object[] group in groups) count += group.Length;
		object[][] rows = new object[count][];
		count = 0;
		foreach (object[] group in groups)
			foreach (object row in group)
				rows[count++] = (object[])row;
		return rows;
	}

	/// <summary>A boss's three modes: the whole weapon set, then the right hand, then both hands.</summary>
	static object[] boss(float[] step1, float[] step2, float[] step3)
	{
		return new object[] {
			mode(step1, attack(ACT_ATTACK, 0.5f)),
			mode(step2, attack(ACT_RWEAPON_ATTACK, 0.5f)),
			mode(step3, attack(ACT_LWEAPON_ATTACK, 0.6f), attack(ACT_RWEAPON_ATTACK, 0.6f)),
		};
	}

	/// <summary>
	/// The AI data of a profile's AI_DATA value (type * 100 + index) in one mode:
	/// [0] the parameters, [1] the wait actions, [2] the attack actions.
	/// </summary>
	public static UnityScript.Lang.Array getAIData(int aiData, int mode)
	{
		return new UnityScript.Lang.Array((object[])NPC_AI_DATA[aiData / 100][aiData % 100][mode]);
	}

	// getRunAttackNumber: the mode of the running attack and the parameter that holds how many
	// NPCs may run-attack at once.
	public const int SPECIAL_FILTER_AI_INDEX_ENEMY = 2;
	public const int SPECIAL_FILTER_AI_DATA_COL_ENEMY = 5;
	public const int SPECIAL_FILTER_AI_INDEX_HELICOPTER = 1;
	public const int SPECIAL_FILTER_AI_DATA_COL_HELICOPTER = 5;
	public const int SPECIAL_FILTER_AI_INDEX_QUADCOPTER = 1;
	public const int SPECIAL_FILTER_AI_DATA_COL_QUADCOPTER = 5;

	// bossStepEquip columns (BOSS_S_E_CTL_IDX = 1 is set in the static constructor).
	public const int BOSS_S_E_DUMMY_IDX = 0;
	public const int BOSS_S_E_R_WEAPON_IDX = 2;
	public const int BOSS_S_E_L_WEAPON_IDX = 3;
	public const int BOSS_S_E_WEAPON_HIDE = 4;

	/// <summary>
	/// [BossIcon][step] {dummy (0 default, 1 other), animator controller (-1 keeps it), right and left
	/// EQUIPLIST weapon (-1 empty), 1 hides the weapons}. Step 0 is the weapon set the level slot
	/// gives the body. The helicopter has no weapon steps.
	/// </summary>
	public static int[][][] bossStepEquip = new int[][][] {
		new int[0][],
		new int[][] {
			new int[] { 0, -1, EQ_MINIGUN, -1, 0 },
			new int[] { 0, ANI_MACHINE, EQ_ROCKET_LAUNCHER, -1, 0 },
			new int[] { 1, ANI_MACHINE, EQ_ROCKET_LAUNCHER, EQ_ROCKET_LAUNCHER, 0 },
		},
		new int[][] {
			new int[] { 0, -1, EQ_SMG, EQ_SMG, 0 },
			new int[] { 0, ANI_SHOTGUN, EQ_SHOTGUN, -1, 0 },
			new int[] { 0, ANI_MGL, EQ_GRENADE_LAUNCHER, -1, 0 },
		},
		new int[][] {
			new int[] { 0, -1, EQ_HEAVY_SNIPER, -1, 0 },
			new int[] { 1, ANI_MACHINE, EQ_CANNON, -1, 0 },
			new int[] { 0, ANI_ASSAULT, EQ_PDW, -1, 0 },
		},
	};

	//==================================================================================
	//  Shop items: ItemFullData[GunShopTabType][equipment id][column]. Every cell is a string
	//  read with invariant culture.

	public const int ITEM_ITEM_NAME = 0;
	/// <summary>Buy price in cash (0 when sold for coins or free).</summary>
	public const int ITEM_ITEM_COST = 1;
	/// <summary>Buy price in coins (0 when sold for cash or free).</summary>
	public const int ITEM_ITEM_COIN = 2;
	/// <summary>Price of one ammo refill; 0 means no refill.</summary>
	public const int ITEM_SUBITEM_COST = 3;
	public const int ITEM_SUBITEM_LIMIT = 4;
	public const int ITEM_SUBITEM_SUPPLY = 5;
	public const int ITEM_SUBITEM_BONUS = 6;
	/// <summary>Damage at upgrade levels 0..3 (four columns).</summary>
	public const int ATTRIBUTE_DAMAGE1 = 7;
	/// <summary>Price of damage levels 1..3 (three columns, + current level).</summary>
	public const int ATTRIBUTE_DAMAGE1_COST = 11;
	public const int ATTRIBUTE_ACCURACY = 14;
	/// <summary>Each of FIRERATE1, CLIP1, RELOAD1, STABLE1: the value at levels 0 and 1, then the price of level 1.</summary>
	public const int ATTRIBUTE_FIRERATE1 = 15;
	public const int ATTRIBUTE_FIRERATE1_COST = 17;
	public const int ATTRIBUTE_CLIP1 = 18;
	public const int ATTRIBUTE_CLIP1_COST = 20;
	public const int ATTRIBUTE_RELOAD1 = 21;
	public const int ATTRIBUTE_RELOAD1_COST = 23;
	public const int ATTRIBUTE_STABLE1 = 24;
	public const int ATTRIBUTE_STABLE1_COST = 26;
	public const int ATTRIBUTE_SNIPER_COST = 27;
	public const int ATTRIBUTE_GRENADE_COST = 28;
	public const int CHARACTER_HP = 29;
	/// <summary>Skill type and level, 0-based; "-1" means no skill.</summary>
	public const int CHARACTER_SKILL_TYPE = 30;
	public const int CHARACTER_SKILL_LEVEL = 31;
	// The columns that SKILL_VALUE1 (the skill's strength, %) and ITEM_LARGE_TEXTURE (a sprite)
	// name, and the columns only the getters read.
	const int ITEM_COL_SKILL_VALUE = 32;
	const int ITEM_COL_LARGE_TEXTURE = 33;
	const int ITEM_COL_PREFAB = 34;
	const int ITEM_COL_ANIMATOR = 35;
	const int ITEM_COL_RELOAD_TIME = 36;	// seconds at levels 0 and 1, -1 = no reload
	const int ITEM_COL_LOAD_TIME = 38;	// seconds at levels 0 and 1
	const int ITEM_COL_SHOTGUN = 40;
	const int ITEM_COL_FIRE_LOAD = 41;
	const int ITEM_COL_PISTOL = 42;
	const int ITEM_COL_LAYOUT = 43;	// a GunShopLayout
	const int ITEM_COL_SINPER = 44;	// 0 = a scope can be fitted
	const int ITEM_COL_GRENADE = 45;	// 1 = an under-barrel launcher can be fitted
	const int ITEM_COL_MODEL = 46;	// characters: model and texture index
	const int ITEM_COL_TEXTURE = 47;
	const int ITEM_COLUMNS = 48;

	// Weapon kinds: {animator, layout, shotgun, fire-load, pistol, scope fitted (0) or not (1),
	// launcher fitted (1), reload seconds, load seconds, ammo refill price, ammo limit, supply,
	// bonus}.
	const int KIND_PISTOL = 0, KIND_RIFLE = 1, KIND_SNIPER = 2, KIND_SMG = 3, KIND_SHOTGUN = 4, KIND_MACHINE_GUN = 5, KIND_LAUNCHER = 6, KIND_ROTARY = 7, KIND_GRENADE = 8, KIND_FLASHBANG = 9;
	static float[][] WeaponKind = new float[][] {
		new float[] { ANI_PISTOL, (int)GunShopLayout.NORMAL_WEAPON, 0, 0, 1, 1, 0, 1.2f, 0.3f, 0, 999, 0, 0 },
		new float[] { ANI_ASSAULT, (int)GunShopLayout.NORMAL_WEAPON, 0, 0, 0, 0, 1, 2f, 0.1f, 300, 300, 60, 90 },
		new float[] { ANI_SNIPE, (int)GunShopLayout.NORMAL_WEAPON, 0, 1, 0, 1, 0, 2.5f, 1.2f, 400, 60, 10, 20 },
		new float[] { ANI_ASSAULT, (int)GunShopLayout.NORMAL_WEAPON, 0, 0, 0, 0, 0, 1.6f, 0.07f, 250, 360, 90, 120 },
		new float[] { ANI_SHOTGUN, (int)GunShopLayout.NORMAL_WEAPON, 1, 1, 0, 1, 0, 2.5f, 0.8f, 300, 80, 16, 24 },
		new float[] { ANI_MACHINE, (int)GunShopLayout.NORMAL_WEAPON, 0, 0, 0, 1, 0, 3.5f, 0.08f, 500, 500, 100, 200 },
		new float[] { ANI_MGL, (int)GunShopLayout.M32, 0, 1, 0, 1, 0, 3f, 0.8f, 600, 36, 6, 12 },
		new float[] { ANI_M134, (int)GunShopLayout.NORMAL_WEAPON, 0, 0, 0, 1, 0, 4f, 0.05f, 800, 800, 200, 400 },
		new float[] { ANI_GRENADE, (int)GunShopLayout.GRENADE, 0, 0, 0, 1, 0, -1f, 1f, 200, 10, 3, 3 },
		new float[] { ANI_GRENADE, (int)GunShopLayout.FLASHBANG, 0, 0, 0, 1, 0, -1f, 1f, 200, 10, 3, 3 },
	};

	static string cell(float value)
	{
		return value.ToString(CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// A weapon row. Each upgrade level raises the stat and costs more: damage +20% a level at
	/// upgrade, 2 x upgrade and 3 x upgrade; the other stats have one level at upgrade.
	/// </summary>
	static string[] weapon(string name, int cost, int coin, string prefab, int kind, int damage, float accuracy, int fireRate, int clip, int reload, int stable, int upgrade)
	{
		float[] k = WeaponKind[kind];
		string[] row = new string[ITEM_COLUMNS];
		for (int i = 0; i < row.Length; i++) row[i] = "0";
		row[ITEM_ITEM_NAME] = name;
		row[ITEM_ITEM_COST] = cell(cost);
		row[ITEM_ITEM_COIN] = cell(coin);
		row[ITEM_SUBITEM_COST] = cell(k[9]);
		row[ITEM_SUBITEM_LIMIT] = cell(k[10]);
		row[ITEM_SUBITEM_SUPPLY] = cell(k[11]);
		row[ITEM_SUBITEM_BONUS] = cell(k[12]);
		for (int level = 0; level < 4; level++) row[ATTRIBUTE_DAMAGE1 + level] = cell(damage + damage * level / 5);
		for (int level = 0; level < 3; level++) row[ATTRIBUTE_DAMAGE1_COST + level] = cell(upgrade * (level + 1));
		row[ATTRIBUTE_ACCURACY] = cell(accuracy);
		row[ATTRIBUTE_FIRERATE1] = cell(fireRate);
		row[ATTRIBUTE_FIRERATE1 + 1] = cell(fireRate + fireRate / 5 + 1);
		row[ATTRIBUTE_FIRERATE1_COST] = cell(upgrade);
		row[ATTRIBUTE_CLIP1] = cell(clip);
		row[ATTRIBUTE_CLIP1 + 1] = cell(clip + clip / 4 + 1);
		row[ATTRIBUTE_CLIP1_COST] = cell(upgrade);
		row[ATTRIBUTE_RELOAD1] = cell(reload);
		row[ATTRIBUTE_RELOAD1 + 1] = cell(reload + 15);
		row[ATTRIBUTE_RELOAD1_COST] = cell(upgrade);
		row[ATTRIBUTE_STABLE1] = cell(stable);
		row[ATTRIBUTE_STABLE1 + 1] = cell(stable + 15);
		row[ATTRIBUTE_STABLE1_COST] = cell(upgrade);
		row[ATTRIBUTE_SNIPER_COST] = cell(upgrade * 2);
		row[ATTRIBUTE_GRENADE_COST] = cell(upgrade * 2);
		row[CHARACTER_SKILL_TYPE] = "-1";
		row[CHARACTER_SKILL_LEVEL] = "-1";
		row[ITEM_COL_LARGE_TEXTURE] = "item_large_" + prefab;
		row[ITEM_COL_PREFAB] = prefab;
		row[ITEM_COL_ANIMATOR] = cell(k[0]);
		row[ITEM_COL_RELOAD_TIME] = cell(k[7]);
		row[ITEM_COL_RELOAD_TIME + 1] = cell(k[7] < 0 ? -1f : (float)Math.Round(k[7] * 0.8f, 2));
		row[ITEM_COL_LOAD_TIME] = cell(k[8]);
		row[ITEM_COL_LOAD_TIME + 1] = cell((float)Math.Round(k[8] * 0.8f, 3));
		row[ITEM_COL_SHOTGUN] = cell(k[2]);
		row[ITEM_COL_FIRE_LOAD] = cell(k[3]);
		row[ITEM_COL_PISTOL] = cell(k[4]);
		row[ITEM_COL_LAYOUT] = cell(k[1]);
		row[ITEM_COL_SINPER] = cell(k[5]);
		row[ITEM_COL_GRENADE] = cell(k[6]);
		return row;
	}

	/// <summary>A character row: a prefab under "Prefab/npc/" with its model and texture index.</summary>
	static string[] character(string name, int cost, int coin, int hp, int skillType, int skillLevel, int skillValue, int model)
	{
		string[] row = new string[ITEM_COLUMNS];
		for (int i = 0; i < row.Length; i++) row[i] = "0";
		row[ITEM_ITEM_NAME] = name;
		row[ITEM_ITEM_COST] = cell(cost);
		row[ITEM_ITEM_COIN] = cell(coin);
		row[CHARACTER_HP] = cell(hp);
		row[CHARACTER_SKILL_TYPE] = cell(skillType);
		row[CHARACTER_SKILL_LEVEL] = cell(skillLevel);
		row[ITEM_COL_SKILL_VALUE] = cell(skillValue);
		row[ITEM_COL_LARGE_TEXTURE] = "item_large_character_" + model;
		row[ITEM_COL_PREFAB] = "character_player";
		row[ITEM_COL_MODEL] = cell(model);
		row[ITEM_COL_TEXTURE] = "0";
		return row;
	}

	/// <summary>
	/// Tab 0 primary weapons (15 = the free default), 1 secondary weapons (0 = the free default
	/// pistol), 2 grenades (0 = free), 3 characters (0 = free).
	/// </summary>
	public static string[][][] ItemFullData = new string[][][] {
		new string[][] {
			weapon("Carbine", 3000, 0, "weapon_carbine", KIND_RIFLE, 130, 70, 110, 30, 55, 50, 500),
			weapon("Battle Rifle", 6000, 0, "weapon_battle_rifle", KIND_RIFLE, 170, 72, 100, 25, 50, 55, 800),
			weapon("Marksman Rifle", 7000, 0, "weapon_marksman", KIND_SNIPER, 350, 88, 40, 10, 40, 60, 900),
			weapon("Bolt Sniper", 9000, 0, "weapon_bolt_sniper", KIND_SNIPER, 480, 95, 25, 5, 35, 65, 1100),
			weapon("Compact SMG", 4000, 0, "weapon_compact_smg", KIND_SMG, 90, 60, 160, 35, 70, 40, 600),
			weapon("Tactical SMG", 8000, 0, "weapon_tactical_smg", KIND_SMG, 120, 65, 170, 40, 72, 45, 900),
			weapon("AWP", 5000, 0, "weapon_awp", KIND_SNIPER, 450, 92, 30, 5, 35, 60, 700),
			weapon("M4A1", 10000, 0, "weapon_m4a1", KIND_RIFLE, 180, 75, 110, 30, 55, 55, 1200),
			weapon("Light Machine Gun", 12000, 0, "weapon_light_mg", KIND_MACHINE_GUN, 150, 55, 150, 100, 20, 40, 1300),
			weapon("Heavy Machine Gun", 15000, 0, "weapon_heavy_mg", KIND_MACHINE_GUN, 200, 55, 140, 100, 15, 45, 1600),
			weapon("Elite Rifle", 0, 40, "weapon_elite_rifle", KIND_RIFLE, 210, 80, 120, 35, 60, 70, 1800),
			weapon("Heavy Sniper", 0, 60, "weapon_heavy_sniper", KIND_SNIPER, 700, 96, 20, 6, 30, 70, 2000),
			weapon("Grenade Launcher", 0, 80, "weapon_grenade_launcher", KIND_LAUNCHER, 600, 60, 30, 6, 25, 50, 2200),
			weapon("Rotary Gun", 0, 120, "weapon_rotary", KIND_ROTARY, 220, 50, 200, 120, 10, 35, 2500),
			weapon("Prototype Rifle", 0, 150, "weapon_prototype_rifle", KIND_RIFLE, 260, 85, 130, 40, 65, 75, 3000),
			weapon("Service Rifle", 0, 0, "weapon_service_rifle", KIND_RIFLE, 100, 65, 100, 30, 50, 45, 400),
		},
		new string[][] {
			weapon("Service Pistol", 0, 0, "weapon_service_pistol", KIND_PISTOL, 60, 60, 60, 12, 60, 50, 300),
			weapon("Revolver", 2500, 0, "weapon_revolver", KIND_PISTOL, 110, 70, 40, 6, 45, 45, 500),
			weapon("Heavy Pistol", 0, 30, "weapon_heavy_pistol", KIND_PISTOL, 150, 72, 45, 8, 50, 50, 800),
			weapon("Machine Pistol", 5000, 0, "weapon_machine_pistol", KIND_SMG, 70, 55, 150, 25, 65, 35, 600),
			weapon("Compact Pistol", 1500, 0, "weapon_compact_pistol", KIND_PISTOL, 70, 62, 65, 10, 62, 50, 350),
			weapon("Target Pistol", 3000, 0, "weapon_target_pistol", KIND_PISTOL, 90, 75, 50, 10, 55, 55, 450),
			weapon("Tactical Pistol", 3500, 0, "weapon_tactical_pistol", KIND_PISTOL, 100, 70, 55, 15, 58, 50, 500),
			weapon("M4 Super 90", 0, 40, "weapon_m4_super90", KIND_SHOTGUN, 300, 35, 40, 2, 35, 40, 700),
			weapon("Magnum", 6000, 0, "weapon_magnum", KIND_PISTOL, 170, 74, 35, 6, 40, 45, 900),
			weapon("Auto Pistol", 5500, 0, "weapon_auto_pistol", KIND_SMG, 65, 55, 170, 20, 68, 35, 650),
			weapon("Burst Pistol", 6500, 0, "weapon_burst_pistol", KIND_PISTOL, 85, 65, 90, 18, 60, 45, 700),
			weapon("Long Revolver", 0, 50, "weapon_long_revolver", KIND_PISTOL, 190, 80, 30, 6, 40, 50, 1000),
			weapon("Light SMG", 7000, 0, "weapon_light_smg", KIND_SMG, 80, 60, 160, 30, 70, 40, 750),
			weapon("HK MP7A1", 0, 60, "weapon_mp7a1", KIND_SMG, 100, 66, 180, 40, 72, 45, 1000),
		},
		new string[][] {
			weapon("Frag Grenade", 0, 0, "weapon_frag_grenade", KIND_GRENADE, 500, 0, 30, 10, 0, 0, 500),
			weapon("Flashbang", 1500, 0, "weapon_flashbang", KIND_FLASHBANG, 10, 0, 30, 10, 0, 0, 400),
			weapon("Heavy Grenade", 0, 20, "weapon_heavy_grenade", KIND_GRENADE, 800, 0, 30, 10, 0, 0, 900),
		},
		new string[][] {
			character("Recruit", 0, 0, 100, -1, -1, 0, 0),
			character("Ranger", 8000, 0, 150, 0, 0, 10, 1),
			character("Commando", 0, 60, 200, 1, 0, 15, 2),
			character("Veteran", 0, 120, 300, 2, 1, 20, 3),
			character("Scout", 9000, 0, 120, -1, -1, 0, 0),
			character("Medic", 0, 75, 130, -1, -1, 0, 1),
			character("Engineer", 10000, 0, 140, -1, -1, 0, 2),
			character("Gunner", 0, 85, 150, -1, -1, 0, 3),
			character("Marksman", 11000, 0, 160, -1, -1, 0, 0),
			character("Sapper", 0, 95, 170, -1, -1, 0, 1),
			character("Pointman", 12000, 0, 180, -1, -1, 0, 2),
			character("Breacher", 0, 105, 190, -1, -1, 0, 3),
			character("Rifleman", 13000, 0, 200, -1, -1, 0, 0),
			character("Grenadier", 0, 115, 210, -1, -1, 0, 1),
			character("Sentinel", 14000, 0, 220, -1, -1, 0, 2),
			character("Tracker", 0, 125, 230, -1, -1, 0, 3),
			character("Raider", 15000, 0, 240, -1, -1, 0, 0),
			character("Warden", 0, 135, 250, -1, -1, 0, 1),
			character("Striker", 16000, 0, 260, -1, -1, 0, 2),
			character("Guardian", 0, 145, 270, -1, -1, 0, 3),
			character("John", 17000, 0, 280, -1, -1, 0, 0),
			character("Ranger Captain", 0, 155, 290, -1, -1, 0, 1),
			character("Specialist", 18000, 0, 300, -1, -1, 0, 2),
			character("Kuo", 0, 165, 310, -1, -1, 0, 3),
		},
	};

	static bool hasItem(int tab, int eid)
	{
		return tab >= 0 && tab < ItemFullData.Length && eid >= 0 && eid < ItemFullData[tab].Length;
	}

	static float itemValue(int tab, int eid, int column)
	{
		return float.Parse(ItemFullData[tab][eid][column], CultureInfo.InvariantCulture);
	}

	/// <summary>The stat at a level, or -1 where the level does not exist; 0 for an empty slot.</summary>
	static int levelValue(int tab, int eid, int column, int levels, int level)
	{
		if (!hasItem(tab, eid)) return 0;
		if (level < 0 || level >= levels) return -1;
		return (int)itemValue(tab, eid, column + level);
	}

	public static string getItemDataItemName(int tab, int eid)
	{
		return hasItem(tab, eid) ? ItemFullData[tab][eid][ITEM_ITEM_NAME] : string.Empty;
	}

	/// <summary>The weapon prefab, under "prefab/weapons/".</summary>
	public static string getItemDataPrefabName(int tab, int eid)
	{
		return hasItem(tab, eid) ? ItemFullData[tab][eid][ITEM_COL_PREFAB] : string.Empty;
	}

	public static int getGunShopLayout(int tab, int eid)
	{
		return hasItem(tab, eid) ? (int)itemValue(tab, eid, ITEM_COL_LAYOUT) : (int)GunShopLayout.NORMAL_WEAPON;
	}

	public static int getWeaponDataDamage(int tab, int eid, int level)
	{
		return levelValue(tab, eid, ATTRIBUTE_DAMAGE1, 4, level);
	}

	public static int getWeaponDataLoad(int tab, int eid, int level)
	{
		return levelValue(tab, eid, ATTRIBUTE_FIRERATE1, 2, level);
	}

	/// <summary>The clip size at a magazine level.</summary>
	public static int getWeaponDataMagazineCount(int tab, int eid, int level)
	{
		return levelValue(tab, eid, ATTRIBUTE_CLIP1, 2, level);
	}

	public static int getWeaponDataRecoil(int tab, int eid, int level)
	{
		return levelValue(tab, eid, ATTRIBUTE_STABLE1, 2, level);
	}

	public static int getWeaponDataReload(int tab, int eid, int level)
	{
		return levelValue(tab, eid, ATTRIBUTE_RELOAD1, 2, level);
	}

	/// <summary>0 when a scope can be fitted.</summary>
	public static int getWeaponDataSinper(int tab, int eid)
	{
		return hasItem(tab, eid) ? (int)itemValue(tab, eid, ITEM_COL_SINPER) : 1;
	}

	/// <summary>Above 0 when an under-barrel launcher can be fitted.</summary>
	public static int getWeaponDataGrenade(int tab, int eid)
	{
		return hasItem(tab, eid) ? (int)itemValue(tab, eid, ITEM_COL_GRENADE) : 0;
	}

	/// <summary>Seconds to reload at a reload level; -1 for a weapon that never reloads.</summary>
	public static float getWeaponReloadTime(int tab, int eid, int level)
	{
		if (!hasItem(tab, eid)) return -1f;
		return itemValue(tab, eid, ITEM_COL_RELOAD_TIME + Mathf.Clamp(level, 0, 1));
	}

	/// <summary>Seconds between shots at a load level.</summary>
	public static float getWeaponLoadTime(int tab, int eid, int level)
	{
		if (!hasItem(tab, eid)) return 0f;
		return itemValue(tab, eid, ITEM_COL_LOAD_TIME + Mathf.Clamp(level, 0, 1));
	}

	public static bool getWeaponIsShotgun(int tab, int eid)
	{
		return hasItem(tab, eid) && itemValue(tab, eid, ITEM_COL_SHOTGUN) == 1f;
	}

	public static bool getWeaponIsFireLoad(int tab, int eid)
	{
		return hasItem(tab, eid) && itemValue(tab, eid, ITEM_COL_FIRE_LOAD) == 1f;
	}

	public static bool isPistolWeapon(int tab, int eid)
	{
		return hasItem(tab, eid) && itemValue(tab, eid, ITEM_COL_PISTOL) == 1f;
	}

	/// <summary>The AnimatorData index the weapon is held with.</summary>
	public static int getWeaponAnimatorDataIndex(int tab, int eid)
	{
		return hasItem(tab, eid) ? (int)itemValue(tab, eid, ITEM_COL_ANIMATOR) : ANI_ASSAULT;
	}

	/// <summary>The Resources path of the player model's controller for the weapon.</summary>
	public static string getWeaponAnimatorDataControllerName(string model, int tab, int eid)
	{
		if (!hasItem(tab, eid)) return string.Empty;
		return AnimatorData.getAnimatorControllerPath(getWeaponAnimatorDataIndex(tab, eid)) + "_" + model;
	}

	/// <summary>A character's {prefab under "Prefab/npc/", model index, texture index}.</summary>
	public static string[] getCharacterData(int eid)
	{
		string[] row = ItemFullData[(int)GunShopTabType.CHARACTER][eid];
		return new string[] { row[ITEM_COL_PREFAB], row[ITEM_COL_MODEL], row[ITEM_COL_TEXTURE] };
	}

	/// <summary>[master achievement id / 3] the weapon-type icon; characters use 21.</summary>
	public static string[] WeaponTypeString = new string[] {
		"icon_type_pistol", "icon_type_assault", "icon_type_snipe", "icon_type_smg", "icon_type_shotgun", "icon_type_machine gun", "icon_type_grenade", "icon_type_none",
	};

	//==================================================================================
	//  Drops.

	public static string Drop_Item_Path = "Prefab/items/";
	/// <summary>[DropItem] Medic..Cash; Grenade (2) comes from Drop_Item_Grenade_Prefab.</summary>
	public static string[] Drop_Item_Prefab = new string[] {
		"item_medic", "item_ammo", "item_grenade", "item_scope", "item_slowmotion", "item_helmet", "item_walkietalkie", "item_beverages", "item_cash",
	};
	/// <summary>[grenade equipment id] the grenade an enemy drops.</summary>
	public static string[] Drop_Item_Grenade_Prefab = new string[] { "item_grenade", "item_flashbang", "item_heavy_grenade" };
	/// <summary>[safe-house kind] SafeHouse1..SafeHouse7.</summary>
	public static string[] Drop_Item_SafeHouse_Prefab = new string[] {
		"item_safehouse_1", "item_safehouse_2", "item_safehouse_3", "item_safehouse_4", "item_safehouse_5", "item_safehouse_6", "item_safehouse_7",
	};
	public static string BigBomb_Prefab = "Prefab/items/item_bigbomb";
	public const int DropItemSafeHouseKindNum = 7;
	/// <summary>Followed by kind + 1.</summary>
	public static string bootyItemSpritePrefix = "booty_item_";

	//==================================================================================
	//  Strings. "##1" and "##2" are replaced by the callers.

	/// <summary>[Local][CommonStringID].</summary>
	static string[][] CommonString = everyLocal(new string[] {
		"Do you want to quit?",
		"OK",
		"Cancel",
		"Watch a short video to get free coins?",
		"You got free coins!",
		"Checking your code...",
		"This code does not exist.",
		"This reward has already been received.",
		"You received ##1 ##2!",
		"Diamonds",
		"Cash",
		"Enter your reward code",
	});

	public static string getString(int id)
	{
		return CommonString[(int)ConstInstance.buildLocal][id];
	}

	/// <summary>[Local] [0] locked, needs stars; [1] not in this version; [2] a stage was unlocked.</summary>
	public static string[][] UnlockString = everyLocal(new string[] {
		"Collect ##1 stars to unlock",
		"Coming soon (##1 stars)",
		"Stage ##1 unlocked!",
	});

	public static string[][] ReviveString = everyLocal(new string[] {
		"Revive now and keep your progress?",
	});

	/// <summary>[Local][help item] {name, description}, in the order of the help item icons.</summary>
	public static string[][][] Help_Item_String = everyLocal(new string[][] {
		new string[] { "Sniper Scope", "Zooms in for a few seconds." },
		new string[] { "Energy Drink", "Slows time down for a few seconds." },
		new string[] { "Medical Box", "Restores your health." },
		new string[] { "Sand Clock", "Adds time to the clock." },
		new string[] { "Helmet", "Protects you from damage for a while." },
		new string[] { "Military Comms", "Calls in an air strike." },
	});

	/// <summary>[Local] [0] day label, [1] title.</summary>
	public static string[][] DailyGiftString = everyLocal(new string[] {
		"Day ##1",
		"Daily Reward",
	});

	public static string getDailyGiftDayString(int day)
	{
		return DailyGiftString[(int)ConstInstance.buildLocal][0].Replace("##1", string.Empty + day);
	}

	/// <summary>[week][day] {0 = cash, 1 = coins; amount}. Weeks after the last reuse it.</summary>
	public static int[][][] DailyGiftData = new int[][][] {
		new int[][] {
			new int[] { 0, 500 }, new int[] { 0, 800 }, new int[] { 1, 2 }, new int[] { 0, 1200 },
			new int[] { 0, 1500 }, new int[] { 1, 3 }, new int[] { 1, 5 },
		},
		new int[][] {
			new int[] { 0, 1000 }, new int[] { 0, 1500 }, new int[] { 1, 3 }, new int[] { 0, 2000 },
			new int[] { 0, 2500 }, new int[] { 1, 5 }, new int[] { 1, 10 },
		},
	};

	/// <summary>
	/// [Local][IAPStoreItemIndex] the store prices; the billing service overwrites them. Entries 5
	/// and 6 (cash bought with coins) are price sprites.
	/// </summary>
	public static string[][] IAP_Item_PRICE = new string[][] {
		IAPPrices(), IAPPrices(), IAPPrices(), IAPPrices(), IAPPrices(),
	};

	static string[] IAPPrices()
	{
		return new string[] { "$0.99", "$0.99", "$1.99", "$4.99", "$9.99", "iap_price_05", "iap_price_06", "$2.99", "$1.99", "$2.99" };
	}

	/// <summary>[IAPData item index] the carrier-billing prices.</summary>
	public static string[] IAP_Item_PRICE_VELNENO = new string[] { "-1", "6", "12", "20", "29", "-1", "12", "-1", "0.1", "29", "15", "29" };

	/// <summary>
	/// A new NPC model of MODELLIST row npcIdx, with the EQUIPLIST weapons equip1 (right hand) and
	/// equip2 (left hand; -1 leaves a hand empty) and the animator set animatorIdx; null when the
	/// prefab is missing.
	/// </summary>
	public static GameObject LoadModelPrefab(int npcIdx, int equip1, int equip2, int animatorIdx)
	{
		object[] row = MODELLIST[npcIdx];
		GameObject prefab = Resources.Load("Prefab/npc/" + row[0]) as GameObject;
		if (prefab == null)
		{
			if (Debug.isDebugBuild) Debug.LogError("LoadModelPrefab : Prefab/npc/" + row[0] + "  is Empty!");
			return null;
		}
		GameObject obj = Instantiate(prefab) as GameObject;
		ModelBodyAnimator bodyScript = obj.GetComponent<ModelBodyAnimator>();
		// A range target (range_ttarget*, jar) is a model with no body to animate or arm.
		if (bodyScript == null) return obj;
		bodyScript.SetModelIndex((int)row[1], (int)row[2], animatorIdx);
		bodyScript.SetWeaponName("Prefab/weapons/", equip1 == -1 ? "" : EQUIPLIST[equip1], equip2 == -1 ? "" : EQUIPLIST[equip2]);
		return obj;
	}
}
