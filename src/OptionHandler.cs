using UnityEngine;
using Paladin.Util;

/// <summary>
/// The options page, opened from the main menu (OptionMode.MainPage) or the pause menu
/// (OptionMode.GamePage). Each setting row is a value label whose child buttons send OnButtonUp and
/// OnButtonDown; a change is kept in ConstInstance.GameSettings and saved at once.
/// </summary>
[System.Serializable]
public class OptionHandler : MonoBehaviour {

	public GameObject optionPanel;
	public MainMenuHandler mainMenuHandler;
	/// <summary>The object of the pause menu (GamePauseHandler), reopened on closing in GamePage mode.</summary>
	public GameObject gamePauseObject;

	/// <summary>Indexed by GameSetting; null for a setting the page does not show.</summary>
	public UILabel[] settingValue = new UILabel[10];
	/// <summary>The highest value of each GameSetting (the lowest is 0).</summary>
	public int[] settingMax = new int[] {1, 10, 10, 2, 2, 10, 10, 10, 4, 1};

	private OptionMode prePageOption = OptionMode.MainPage;

	public virtual void setDisplayMode(OptionMode mode) {
		prePageOption = mode;
	}

	public virtual void showPage(bool isShow) {
		NGUITools.SetActive(optionPanel, isShow);
		if(isShow)
			for(var i=0; i<settingValue.Length; i++)
				updateValue(i);
	}

	public virtual void Update() {
		if(!optionPanel.activeInHierarchy) return;
		if(Utility.onBack_check()) OnButtonBack2();
	}

	public virtual void OnButtonUp(GameObject gameObject) {
		changeSetting(getSetting(gameObject), 1);
	}

	public virtual void OnButtonDown(GameObject gameObject) {
		changeSetting(getSetting(gameObject), -1);
	}

	/// <summary>The setting of a row's button: the index of the value label the button sits under.</summary>
	public virtual int getSetting(GameObject button) {
		for(var i=0; i<settingValue.Length; i++)
			if(settingValue[i] && settingValue[i].gameObject == button.transform.parent.gameObject)
				return i;
		return -1;
	}

	public virtual void changeSetting(int setting, int step) {
		if(setting < 0) return;
		ConstInstance.PlaySound((int)SoundIdx.Button);
		ConstInstance.GameSettings[setting] = Mathf.Clamp(ConstInstance.GameSettings[setting] + step, 0, settingMax[setting]);
		ConstInstance.storeData(StoreDataType.GameSettings, true);
		ConstInstance.writeFile();
		updateValue(setting);
	}

	public virtual void updateValue(int setting) {
		if(!settingValue[setting]) return;
		int value = ConstInstance.GameSettings[setting];
		if(setting == (int)GameSetting.ControlMode)
			settingValue[setting].text = "" + (Game_Control)value;
		else if(setting == (int)GameSetting.EffectLevel)
			settingValue[setting].text = "" + (Effect_Level)value;
		else
			settingValue[setting].text = "" + value;
	}

	public virtual void OnButtonBack(GameObject gameObject) {
		ConstInstance.PlaySound((int)SoundIdx.Back);
		if(Debug.isDebugBuild) Debug.Log("OptionHandler OnButtonBack()");

		OnButtonBack2();
	}

	public virtual void OnButtonBack2() {
		showPage(false);
		switch(prePageOption) {
			case OptionMode.GamePage:
				gamePauseObject.SendMessage("showPauseMenu", true);
				break;
			default:
				mainMenuHandler.showPage(true);
				break;
		}
	}
}
