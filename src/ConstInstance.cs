using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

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

	public const bool useGPGS = true;
	public const bool useCloudSave = true;

	//====================
	//  The one object that lives across scenes.
	public static ConstInstance instance;
	public LevelLoadFade levelLoadFade;
	public AudioSource[] soundList = new AudioSource[0];

	//====================
	//  Settings
	public static int[] GameSettings = defaultGameSettings();
	public static bool cloudSaveChecked = false;
	public static bool isCloudSave = false;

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

	//====================
	//  Saving: each section is one string in the store, written to the file by writeFile.
	static string sectionKey(StoreDataType section)
	{
		return "StoreData_" + section;
	}

	static string join(int[] values)
	{
		return string.Join(",", values.Select(v => v.ToString(CultureInfo.InvariantCulture)));
	}

	static int[] split(string text, int[] defaults)
	{
		int[] values = (int[])defaults.Clone();
		string[] parts = string.IsNullOrEmpty(text) ? new string[0] : text.Split(',');
		for (int i = 0; i < parts.Length && i < values.Length; i++)
			int.TryParse(parts[i], NumberStyles.Integer, CultureInfo.InvariantCulture, out values[i]);
		return values;
	}

	public static void storeData(StoreDataType section, bool isUpdate)
	{
		switch (section)
		{
			case StoreDataType.GameSettings:
				PlayerPrefs.SetString(sectionKey(section), join(GameSettings.Concat(new[] { cloudSaveChecked ? 1 : 0, isCloudSave ? 1 : 0 }).ToArray()));
				break;
		}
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
		int[] settings = split(PlayerPrefs.GetString(sectionKey(StoreDataType.GameSettings)), defaultGameSettings().Concat(new[] { 0, 0 }).ToArray());
		GameSettings = settings.Take(GameSettings.Length).ToArray();
		cloudSaveChecked = settings[GameSettings.Length] == 1;
		isCloudSave = settings[GameSettings.Length + 1] == 1;
	}
}
