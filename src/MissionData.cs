/// <summary>
/// The mission events. A MissionEvent's index is a row of the mission table and its eventID one of
/// the MISSION_EVENT_* kinds, which index ConstInstance.missionEventAct (the actions done since the
/// last check) and the mission cards' icon table.
/// </summary>
public static class MissionData
{
	// Kinds whose progress target is parameter 1 (a count).
	public const int MISSION_EVENT_CHANGE_WEAPON = 0;
	public const int MISSION_EVENT_BUY_WEAPON_S = 1;
	public const int MISSION_EVENT_BUY_WEAPON_B = 2;
	public const int MISSION_EVENT_UPDATE_WEAPON = 3;
	public const int MISSION_EVENT_BUY_MERCENARY = 4;
	public const int MISSION_EVENT_USE_SKILL = 9;
	public const int MISSION_EVENT_HIT_GRENADE = 10;
	public const int MISSION_EVENT_COLLECT_ITEM = 14;
	public const int MISSION_EVENT_BOMB_GRENADE = 15;
	public const int MISSION_EVENT_TRAINING_PREY = 16;
	public const int MISSION_EVENT_SAVE_CIVILIAN = 17;
	// Kinds whose parameter 1 is an item and parameter 2 the count to reach.
	public const int MISSION_EVENT_BUY_GRENADE = 5;
	public const int MISSION_EVENT_BUY_FLASH_G = 6;
	public const int MISSION_EVENT_USE_GRENADE = 7;
	public const int MISSION_EVENT_USE_FLASH_G = 8;
	public const int MISSION_EVENT_USE_WEAPON_B = 11;
	public const int MISSION_EVENT_USE_WEAPON_S = 12;

	public const int MISSION_REWARD_CASH = 0;
	public const int MISSION_REWARD_DIAMOND = 1;

	/// <summary>[kind] 1 where the progress target is parameter 2, as the mission cards count it.</summary>
	static int[] targetIsParameter2 = new int[] { 0, 0, 0, 0, 0, 1, 1, 1, 1, 0, 0, 1, 1, 1, 0, 0, 0, 0, 0 };

	const int EVENT = 0, PARAMETER1 = 1, PARAMETER2 = 2, CASH = 3, DIAMOND = 4, TEXT = 5, STARS = 6, REWARD = 7;

	/// <summary>
	/// [mission] {kind, parameter 1, parameter 2 (-1 = none), cash, diamonds, text, stars needed,
	/// reward kind}. Item parameters are equipment ids: grenades of tab 2, USE_WEAPON_B of tab 0,
	/// USE_WEAPON_S of tab 1. No mission of USE_SKILL: no action of the game uses a skill.
	/// </summary>
	static int[][] missions = new int[][] {
		new int[] { MISSION_EVENT_CHANGE_WEAPON, 10, -1, 500, 0, MISSION_EVENT_CHANGE_WEAPON, 0, MISSION_REWARD_CASH },
		new int[] { MISSION_EVENT_BUY_WEAPON_S, 1, -1, 800, 0, MISSION_EVENT_BUY_WEAPON_S, 0, MISSION_REWARD_CASH },
		new int[] { MISSION_EVENT_BUY_GRENADE, 0, 5, 600, 0, MISSION_EVENT_BUY_GRENADE, 0, MISSION_REWARD_CASH },
		new int[] { MISSION_EVENT_USE_GRENADE, 0, 10, 0, 2, MISSION_EVENT_USE_GRENADE, 0, MISSION_REWARD_DIAMOND },
		new int[] { MISSION_EVENT_HIT_GRENADE, 3, -1, 1000, 0, MISSION_EVENT_HIT_GRENADE, 0, MISSION_REWARD_CASH },
		new int[] { MISSION_EVENT_USE_WEAPON_B, 15, 100, 0, 1, MISSION_EVENT_USE_WEAPON_B, 0, MISSION_REWARD_DIAMOND },
		new int[] { MISSION_EVENT_UPDATE_WEAPON, 2, -1, 1500, 0, MISSION_EVENT_UPDATE_WEAPON, 15, MISSION_REWARD_CASH },
		new int[] { MISSION_EVENT_BUY_WEAPON_B, 1, -1, 0, 3, MISSION_EVENT_BUY_WEAPON_B, 15, MISSION_REWARD_DIAMOND },
		new int[] { MISSION_EVENT_USE_FLASH_G, 1, 5, 1200, 0, MISSION_EVENT_USE_FLASH_G, 15, MISSION_REWARD_CASH },
		new int[] { MISSION_EVENT_BUY_FLASH_G, 1, 3, 900, 0, MISSION_EVENT_BUY_FLASH_G, 15, MISSION_REWARD_CASH },
		new int[] { MISSION_EVENT_USE_WEAPON_S, 0, 50, 1000, 0, MISSION_EVENT_USE_WEAPON_S, 15, MISSION_REWARD_CASH },
		new int[] { MISSION_EVENT_BOMB_GRENADE, 10, -1, 0, 5, MISSION_EVENT_BOMB_GRENADE, 30, MISSION_REWARD_DIAMOND },
		new int[] { MISSION_EVENT_COLLECT_ITEM, 20, -1, 2000, 0, MISSION_EVENT_COLLECT_ITEM, 30, MISSION_REWARD_CASH },
		new int[] { MISSION_EVENT_SAVE_CIVILIAN, 5, -1, 2500, 0, MISSION_EVENT_SAVE_CIVILIAN, 30, MISSION_REWARD_CASH },
		new int[] { MISSION_EVENT_TRAINING_PREY, 20, -1, 3000, 0, MISSION_EVENT_TRAINING_PREY, 30, MISSION_REWARD_CASH },
		new int[] { MISSION_EVENT_BUY_MERCENARY, 1, -1, 0, 10, MISSION_EVENT_BUY_MERCENARY, 30, MISSION_REWARD_DIAMOND },
	};

	/// <summary>
	/// [text] the mission line: "##1" becomes the target (a count kept for later use, or the item's
	/// name), "##2" the value (the count). Text ids are the kinds.
	/// </summary>
	static string[] englishText = new string[] {
		"Switch weapons ##2 times",
		"Buy ##2 secondary weapon",
		"Buy ##2 primary weapon",
		"Upgrade weapons ##2 times",
		"Hire ##2 mercenary",
		"Buy ##2 ##1",
		"Buy ##2 ##1",
		"Throw ##2 ##1",
		"Throw ##2 ##1",
		"Use skills ##2 times",
		"Shoot down ##2 grenades in the air",
		"Shoot ##2 times with the ##1",
		"Shoot ##2 times with the ##1",
		"Get ##2 ##1",
		"Collect ##2 items",
		"Kill ##2 enemies with grenades",
		"Hunt ##2 prey",
		"Rescue ##2 civilians",
		"Complete ##2 missions",
	};

	/// <summary>[Local][text].</summary>
	static string[][] missionText = new string[][] { englishText, englishText, englishText, englishText, englishText };

	public static int getMissionDataParameter1(int id)
	{
		return missions[id][PARAMETER1];
	}

	public static int getMissionDataParameter2(int id)
	{
		return missions[id][PARAMETER2];
	}

	public static int getMissionDataGameCash(int id)
	{
		return missions[id][CASH];
	}

	public static int getMissionDataDiamond(int id)
	{
		return missions[id][DIAMOND];
	}

	public static int getMissionDataTextID(int id)
	{
		return missions[id][TEXT];
	}

	/// <summary>The mission line, target and value in NGUI colour markup ([hex]text[-]).</summary>
	public static string getMissionDataTextInfo(int textId, string target, string targetHex, string value, string valueHex)
	{
		return missionText[(int)ConstInstance.buildLocal][textId]
			.Replace("##1", "[" + targetHex + "]" + target + "[-]")
			.Replace("##2", "[" + valueHex + "]" + value + "[-]");
	}

	/// <summary>The count a mission must reach: its parameter 1 or 2 by kind, 1 where that is -1.</summary>
	static int getTarget(int id)
	{
		int target = missions[id][targetIsParameter2[missions[id][EVENT]] == 1 ? PARAMETER2 : PARAMETER1];
		return target == -1 ? 1 : target;
	}

	/// <summary>
	/// Three mission slots. A slot that can change (claimed, hidden, or missing) gets the next
	/// mission after its own that the stars allow and no slot holds.
	/// </summary>
	public static MissionEvent[] getMissionEvent(MissionEvent[] current, int totalStars)
	{
		MissionEvent[] events = new MissionEvent[3];
		for (int i = 0; i < events.Length; i++)
			events[i] = (current != null && i < current.Length && current[i] != null) ? current[i] : new MissionEvent(-1, -1, 3, MISSION_REWARD_CASH, 0);
		for (int i = 0; i < events.Length; i++)
		{
			if (!events[i].getCanChangeEvent()) continue;
			int next = -1;
			for (int step = 1; step <= missions.Length && next == -1; step++)
			{
				int id = (events[i].index + step + missions.Length) % missions.Length;
				if (missions[id][STARS] > totalStars) continue;
				bool held = false;
				foreach (MissionEvent other in events)
					if (other.index == id) held = true;
				if (!held) next = id;
			}
			if (next != -1)
				events[i].setMissionEvent(next, missions[next][EVENT], missions[next][REWARD]);
		}
		return events;
	}

	/// <summary>Adds count actions with an item (an equipment id) to each of the item kinds given whose mission names it.</summary>
	public static void countItemAction(int item, int count, params int[] kinds)
	{
		foreach (int[] mission in missions)
			if (mission[PARAMETER1] == item && System.Array.IndexOf(kinds, mission[EVENT]) >= 0) ConstInstance.missionEventAct[mission[EVENT]] += count;
	}

	/// <summary>
	/// Adds the actions done since the last check (act, by kind) to each mission in progress and
	/// marks it claimable (state 2) once it reaches its target. act is then cleared.
	/// </summary>
	public static MissionEvent[] checkMissionEventCompleted(MissionEvent[] events, int[] act)
	{
		foreach (MissionEvent e in events)
		{
			if (e == null || !e.getHasMissionEvent() || e.eventState >= 2) continue;
			if (act != null && e.eventID >= 0 && e.eventID < act.Length) e.number += act[e.eventID];
			if (e.number >= getTarget(e.index)) e.eventState = 2;
		}
		if (act != null)
			for (int i = 0; i < act.Length; i++) act[i] = 0;
		return events;
	}
}
