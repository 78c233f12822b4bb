/// <summary>
/// The scene of each level: [main][sub], the same layout as LevelData.EvaluateScore. Main level 0
/// is the training level.
/// </summary>
public static class LevelResourceLoader
{
	public static string[][] levelNames = new string[][] {
		new string[] { "Level_0_0" },
		new string[] { "Level_1_0", "Level_1_1", "Level_1_2", "Level_1_3", "Level_1_4" },
		new string[] { "Level_2_0", "Level_2_1", "Level_2_2", "Level_2_3", "Level_2_4" },
		new string[] { "Level_3_0", "Level_3_1", "Level_3_2", "Level_3_3", "Level_3_4" },
	};

	/// <summary>The scene of the selected level (ConstInstance.mainLevelSelectIndex, subLevelSelectIndex).</summary>
	public static string getLevelName()
	{
		return getLevelName(ConstInstance.mainLevelSelectIndex, ConstInstance.subLevelSelectIndex);
	}

	public static string getLevelName(int main, int sub)
	{
		return levelNames[main][sub];
	}
}
