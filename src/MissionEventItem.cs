/*
 * Shows one mission event entry: setProperty copies the entry's index, event type and position,
 * builds the description, progress label and bar, reward icon and amount, and enables the claim
 * button by event state. MissionEventHandler calls it when placing or refreshing entries and reads
 * missionDataIndex, posIdx, awardKind and getAwardValue when a reward is claimed.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

[Serializable]
public class MissionEventItem : MonoBehaviour
{
	/// <summary>
	/// Index into ConstInstance.missionEventData; -1 marks the item as empty, which is also its
	/// starting value.
	/// </summary>
	public int missionDataIndex;

	public int eventId;

	public UILabel description;

	public UISprite icon;

	public UISprite progressbar_bg;

	public UISprite progressbar_base;

	public UILabel value;

	/// <summary>
	/// Index into the handler's home positions; used to pick a free position and the object to
	/// slide out.
	/// </summary>
	public int posIdx;

	public int awardKind;

	public UISprite awardIcon;

	public UILabel awardValue;

	public UIButton button;

	public Color targetColor;

	public Color targetValueColor;

	public Color currentValueColor;

	private int missionEventID;

	private float progressbar_base_value;

	/// <summary>
	/// Indexed by event type: element 0 is the icon sprite, element 1 chooses the target parameter
	/// ("0" means parameter 1, anything else parameter 2).
	/// </summary>
	private string[][] MissionEventIcon;

	public MissionEventItem()
	{
		missionDataIndex = -1;
		progressbar_base_value = 100f;
		MissionEventIcon = new string[19][]
		{
			new string[2] { "mission_00", "0" },
			new string[2] { "mission_01", "0" },
			new string[2] { "mission_02", "0" },
			new string[2] { "mission_03", "0" },
			new string[2] { "mission_04", "0" },
			new string[2] { "mission_05", "1" },
			new string[2] { "mission_05", "1" },
			new string[2] { "mission_06", "1" },
			new string[2] { "mission_06", "1" },
			new string[2] { "mission_07", "0" },
			new string[2] { "mission_08", "0" },
			new string[2] { "mission_09", "1" },
			new string[2] { "mission_09", "1" },
			new string[2] { "mission_10", "1" },
			new string[2] { "mission_11", "0" },
			new string[2] { "mission_05", "0" },
			new string[2] { "mission_12", "0" },
			new string[2] { "mission_13", "0" },
			new string[2] { "mission_14", "0" }
		};
	}

	public virtual int getMissionEventID()
	{
		return missionEventID;
	}

	public virtual int getAwardValue()
	{
		// Cash rewards read the game cash table; any other kind reads the diamond table, keyed by
		// the mission ID rather than the data index.
		return (awardKind == MissionData.MISSION_REWARD_CASH) ? MissionData.getMissionDataGameCash(missionEventID) : MissionData.getMissionDataDiamond(missionEventID);
	}

	public virtual void setProperty(int _data_idx, MissionEvent _mission_event, int _pos_idx)
	{
		missionDataIndex = _data_idx;
		missionEventID = _mission_event.index;
		eventId = _mission_event.eventID;
		posIdx = _pos_idx;
		// The two parameters play different roles per event type, as chosen by the branches below.
		int missionDataParameter = MissionData.getMissionDataParameter1(missionEventID);
		int missionDataParameter2 = MissionData.getMissionDataParameter2(missionEventID);
		string targetText = null;
		string valueText = null;
		string colorHex = HexConverter.RGBToHex(targetColor);
		string valueColorHex = HexConverter.RGBToHex(targetValueColor);
		// For these event types the description shows parameter 2 as its target text and parameter
		// 1 as its value text, the reverse of the default case.
		if (eventId == MissionData.MISSION_EVENT_BUY_WEAPON_S || eventId == MissionData.MISSION_EVENT_BUY_WEAPON_B || eventId == MissionData.MISSION_EVENT_CHANGE_WEAPON || eventId == MissionData.MISSION_EVENT_UPDATE_WEAPON || eventId == MissionData.MISSION_EVENT_BUY_MERCENARY || eventId == MissionData.MISSION_EVENT_USE_SKILL || eventId == MissionData.MISSION_EVENT_COLLECT_ITEM || eventId == MissionData.MISSION_EVENT_BOMB_GRENADE || eventId == MissionData.MISSION_EVENT_HIT_GRENADE || eventId == MissionData.MISSION_EVENT_TRAINING_PREY || eventId == MissionData.MISSION_EVENT_SAVE_CIVILIAN)
		{
			targetText = "" + missionDataParameter2;
			valueText = "" + missionDataParameter;
		}
		else if (eventId == MissionData.MISSION_EVENT_BUY_GRENADE || eventId == MissionData.MISSION_EVENT_BUY_FLASH_G)
		{
			// Item and weapon events show an item name looked up from parameter 1 in item category
			// 2, 0 or 1, with parameter 2 as the value text.
			targetText = LevelData.getItemDataItemName(2, missionDataParameter);
			valueText = "" + missionDataParameter2;
		}
		else if (eventId == MissionData.MISSION_EVENT_USE_GRENADE || eventId == MissionData.MISSION_EVENT_USE_FLASH_G)
		{
			targetText = LevelData.getItemDataItemName(2, missionDataParameter);
			valueText = "" + missionDataParameter2;
		}
		else if (eventId == MissionData.MISSION_EVENT_USE_WEAPON_B)
		{
			targetText = LevelData.getItemDataItemName(0, missionDataParameter);
			valueText = "" + missionDataParameter2;
		}
		else if (eventId == MissionData.MISSION_EVENT_USE_WEAPON_S)
		{
			targetText = LevelData.getItemDataItemName(1, missionDataParameter);
			valueText = "" + missionDataParameter2;
		}
		else
		{
			targetText = "" + missionDataParameter;
			valueText = "" + missionDataParameter2;
		}
		// colorHex and valueColorHex are passed as colour codes for the description; colorHex is
		// reused below for the progress colour.
		description.text = MissionData.getMissionDataTextInfo(MissionData.getMissionDataTextID(missionEventID), targetText, colorHex, valueText, valueColorHex);
		icon.spriteName = MissionEventIcon[eventId][0];
		int target;
		int current = _mission_event.number;
		// A parameter of -1 becomes a target of 1. Example: flag "1" with parameter 2 = 5 gives a
		// target of 5.
		target = ((MissionEventIcon[eventId][1] != "0") ? ((missionDataParameter2 != -1) ? missionDataParameter2 : 1) : ((missionDataParameter != -1) ? missionDataParameter : 1));
		colorHex = HexConverter.RGBToHex(currentValueColor);
		// Progress is capped at the target; reaching it switches the number to targetValueColor,
		// while lower counts use currentValueColor. With 7 of 5 the label shows 5/5.
		if (current >= target)
		{
			current = target;
			value.text = "[" + valueColorHex + "]" + current + "[-]/" + target;
		}
		else
		{
			value.text = "[" + colorHex + "]" + current + "[-]/" + target;
		}
		progressbar_base.gameObject.SetActive(current != 0);
		if (current != 0)
		{
			// Integer scaling of the background width: a width of 200 with 3 of 5 gives 120.
			progressbar_base.width = progressbar_bg.width * ((current <= target) ? current : target) / target;
		}
		// Stored so the handler knows which currency to pay.
		awardKind = _mission_event.rewardKind;
		if (awardKind == MissionData.MISSION_REWARD_DIAMOND)
		{
			awardIcon.spriteName = "icon_coin_s";
			awardValue.text = "" + MissionData.getMissionDataDiamond(missionEventID);
		}
		else
		{
			awardIcon.spriteName = "icon_cash_s";
			awardValue.text = "" + MissionData.getMissionDataGameCash(missionEventID);
		}
		// Only state 2 enables the claim button; every other state disables it.
		if (_mission_event.eventState == 2)
		{
			button.isEnabled = true;
		}
		else
		{
			button.isEnabled = false;
		}
	}
}
