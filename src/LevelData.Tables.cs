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
}
