/// <summary>
/// The achievements. A row of achievementString is one achievement in three tiers; the tier's id
/// is row * 3 + tier, so id / 3 is the row and id % 3 == 2 the last tier.
/// </summary>
public partial class LevelData
{
	// Archievement_ID_Pistol_Master_100 (LevelData.cs) is id 0, its default value: the first tier
	// of the pistol row, 100 kills. LeaderBoard_ID_Total_Play_Time is 0 as well, the one leaderboard.
	/// <summary>The characters row (2, 3, 4 owned); every tier holds the number owned.</summary>
	public static int Archievement_ID_Character_5 = 7 * 3 + 1;
	/// <summary>The guns row, 10 owned.</summary>
	public static int Archievement_ID_Weapon_10 = 8 * 3 + 1;

	/// <summary>
	/// [tab 0..2][eid] the first tier id of the row that the weapon's kills count for: one entry for
	/// each ItemFullData row of the tab.
	/// </summary>
	public static int[][] Weapon_ID_TO_Archievement_Master_ID = new int[][] {
		new int[] { 3, 3, 6, 6, 9, 9, 6, 3, 15, 15, 3, 6, 18, 15, 3, 3 },
		new int[] { 0, 0, 0, 9, 0, 0, 0, 12, 0, 9, 0, 0, 9, 9 },
		new int[] { 18, 18, 18 },
	};

	// Fields of a row: name, description ("##1" the target), the three tiers' targets and their
	// awards in coins.
	const int ACHIEVEMENT_NAME = 0, ACHIEVEMENT_DESCRIPTION = 1, ACHIEVEMENT_TARGET = 2, ACHIEVEMENT_AWARD = 5;

	static string[][] achievementEnglish = new string[][] {
		new string[] { "Pistol Master", "Kill ##1 enemies with pistols", "100", "500", "2000", "5", "10", "20" },
		new string[] { "Rifle Master", "Kill ##1 enemies with rifles", "100", "500", "2000", "5", "10", "20" },
		new string[] { "Sniper Master", "Kill ##1 enemies with sniper rifles", "100", "500", "2000", "5", "10", "20" },
		new string[] { "SMG Master", "Kill ##1 enemies with submachine guns", "100", "500", "2000", "5", "10", "20" },
		new string[] { "Shotgun Master", "Kill ##1 enemies with shotguns", "100", "500", "2000", "5", "10", "20" },
		new string[] { "Heavy Gunner", "Kill ##1 enemies with machine guns", "100", "500", "2000", "5", "10", "20" },
		new string[] { "Demolition Expert", "Kill ##1 enemies with explosives", "50", "200", "1000", "5", "10", "20" },
		new string[] { "Squad Leader", "Own ##1 characters", "2", "3", "4", "5", "10", "20" },
		new string[] { "Collector", "Own ##1 guns", "5", "10", "20", "5", "10", "20" },
	};

	/// <summary>[Local][row][field].</summary>
	public static string[][][] achievementString = new string[][][] {
		achievementEnglish, achievementEnglish, achievementEnglish, achievementEnglish, achievementEnglish,
	};

	static string[] achievementAwardName = new string[] { "Reward", "Reward", "Reward", "Reward", "Reward" };
	static string[] achievementCompletedString = new string[] { "Completed", "Completed", "Completed", "Completed", "Completed" };

	static string[] achievementRow(int id)
	{
		return achievementString[(int)ConstInstance.buildLocal][id / 3];
	}

	/// <summary>The name with the tier: "Pistol Master 1" .. "Pistol Master 3".</summary>
	public static string getAchieveimentName(int id)
	{
		return achievementRow(id)[ACHIEVEMENT_NAME] + " " + (id % 3 + 1);
	}

	/// <summary>The description, its target in NGUI colour markup ([hex]target[-]).</summary>
	public static string getAchieveimentDescription(int id, string hex)
	{
		return achievementRow(id)[ACHIEVEMENT_DESCRIPTION].Replace("##1", "[" + hex + "]" + getAchieveimentTargetValue(id) + "[-]");
	}

	public static int getAchieveimentTargetValue(int id)
	{
		return int.Parse(achievementRow(id)[ACHIEVEMENT_TARGET + id % 3]);
	}

	/// <summary>The award in coins.</summary>
	public static int getAchieveimentAwardValue(int id)
	{
		return int.Parse(achievementRow(id)[ACHIEVEMENT_AWARD + id % 3]);
	}

	public static string getAchieveimentAwardName()
	{
		return achievementAwardName[(int)ConstInstance.buildLocal];
	}

	public static string getAchieveimentCompletedString()
	{
		return achievementCompletedString[(int)ConstInstance.buildLocal];
	}
}
