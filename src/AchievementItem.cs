/*
 * Fills one achievement row from its item ID. setProperty maps the item ID to an achievement ID
 * through ConstInstance, reads the name, description, target and award from LevelData and the
 * player's progress from ConstInstance. Progress is clamped to the target and shown as colored
 * current/target text and as a bar scaled to the background width. The claim button is enabled
 * only when progress reaches the target, and a received achievement whose ID leaves remainder 2
 * when divided by 3 swaps the button for a completed label and hides the award, progress and type
 * icon.
 */
using UnityEngine;

[System.Serializable]
public class AchievementItem : MonoBehaviour {

	public int itemId = 0;

	public UILabel achievementName;
	public UILabel description;
	public UISprite icon;
	public UISprite icon_type;
	public UISprite progressbar_bg;
	public UISprite progressbar_base;
	public UILabel value;

	public UILabel awardName;
	public UISprite awardIcon;
	public UILabel awardValue;

	public UIButton button;
	public UILabel complete;
	public HexConverter hexConverter;
	public Color targetValueColor;
	public Color currentValueColor;

	private int achievementID = 0;
	private float progressbar_base_value = 100f;

	/// <summary>
	/// Indexed by item ID, not achievement ID: column 0 is the main icon sprite and column 1 the
	/// weapon type sprite, so valid item IDs are 0 to 15.
	/// </summary>
	private string[][] AchievementIcon = new string[][] {
		new string[] {"achievement_00", "icon_type_pistol"},
		new string[] {"achievement_01", "icon_type_assault"},
		new string[] {"achievement_02", "icon_type_snipe"},
		new string[] {"achievement_03", "icon_type_smg"},
		new string[] {"achievement_04", "icon_type_shotgun"},
		new string[] {"achievement_05", "icon_type_machine gun"},
		new string[] {"achievement_06", "icon_type_grenade"},
		new string[] {"achievement_07", "icon_type_none"},
		new string[] {"achievement_08", "icon_type_none"},
		new string[] {"achievement_09", "icon_type_none"},
		new string[] {"achievement_10", "icon_type_none"},
		new string[] {"achievement_11", "icon_type_none"},
		new string[] {"achievement_12", "icon_type_none"},
		new string[] {"achievement_13", "icon_type_none"},
		new string[] {"achievement_14", "icon_type_none"},
		new string[] {"achievement_15", "icon_type_none"}
	};

	public virtual void Start() {
		setProperty();
	}

	public virtual void setItemID(int _id) {
		itemId = _id;
		// "{0:00}" pads to two digits, so item 3 is named "Achievement03".
		name = "Achievement" + string.Format("{0:00}", itemId);
	}

	public virtual int getItemID() {
		return itemId;
	}

	public virtual int getAchievementID() {
		return achievementID;
	}

	public virtual int getAwardValue() {
		return LevelData.getAchieveimentAwardValue(achievementID);
	}

	public virtual void setProperty() {
		achievementID = ConstInstance.getAchieveimentID(itemId);
		achievementName.text = LevelData.getAchieveimentName(achievementID);
		string color = HexConverter.RGBToHex(targetValueColor);
		description.text = LevelData.getAchieveimentDescription(achievementID, color);
		icon.spriteName = AchievementIcon[itemId][0];
		icon_type.spriteName = AchievementIcon[itemId][1];
		int targetValue = LevelData.getAchieveimentTargetValue(achievementID);
		// The player value is looked up by item ID while the other data uses the achievement ID;
		// it is clamped, so 12 against a target of 10 shows 10.
		int currentValue = Mathf.Min(ConstInstance.getAchieveimentPlayerValue(itemId), targetValue);
		color = HexConverter.RGBToHex(currentValueColor);
		// The hex color tag wraps only the current value, closed by "[-]", so the slash and the
		// target keep the label's own color.
		value.text = "[" + color + "]" + currentValue + "[-]" + "/" + targetValue;
		progressbar_base.gameObject.SetActive(currentValue != 0);
		if(currentValue != 0)
			progressbar_base.width = progressbar_bg.width * currentValue/targetValue;
		awardName.text = LevelData.getAchieveimentAwardName();
		awardValue.text = "" + LevelData.getAchieveimentAwardValue(achievementID);
		bool achieved = currentValue == targetValue;
		button.isEnabled = achieved;
		bool isReceived = ConstInstance.isAchieveimentReceived(achievementID);
		// Only achievement IDs 2, 5, 8 and so on hide the button once received; for the others the
		// button stays visible and its enabled state follows achieved.
		bool isMaxAchievement = isReceived && (achievementID % 3 == 2);
		button.gameObject.SetActive(!isMaxAchievement);
		complete.gameObject.SetActive(isMaxAchievement);
		if(isMaxAchievement) {
			complete.text = LevelData.getAchieveimentCompletedString();
			awardName.gameObject.SetActive(false);
			awardIcon.gameObject.SetActive(false);
			awardValue.gameObject.SetActive(false);
			icon_type.gameObject.SetActive(false);
			progressbar_base.gameObject.SetActive(false);
			progressbar_bg.gameObject.SetActive(false);
			value.gameObject.SetActive(false);
		}
	}

	public virtual void Update() {
	}
}
