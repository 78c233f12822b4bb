/*
 * Builds and shows a compact save summary. toProfileString joins the time, cash, coin, two
 * achievement values and the record version with "|"; parseProfileString splits such a string back
 * into fields, and setData writes those values into labels.
 */
using UnityEngine;

[System.Serializable]
public class CloudProfile : MonoBehaviour {

	public UILabel label;
	public UILabel time;
	public UILabel cash;
	public UILabel coin;
	public UILabel character;
	public UILabel gun;

	private static string DATA_SEPERATOR = "|";

	public virtual void setData(string _label, string _time, int _cash, int _coin, int _character, int _gun, int _version) {
		this.label.text = _label + " (v" + _version + ")";
		this.time.text = _time;
		this.cash.text = "" + _cash;
		this.coin.text = "" + _coin;
		this.character.text = "" + _character;
		this.gun.text = "" + _gun;
	}

	public static string toProfileString (string _time) {
		return toProfileString(
			_time,
			ConstInstance.playerInfo.cash,
			ConstInstance.playerInfo.coin,
			ConstInstance.Achievements[LevelData.Archievement_ID_Character_5 * 3 + 1],
			ConstInstance.Achievements[LevelData.Archievement_ID_Weapon_10 * 3 + 1],
			ConstInstance.recordVersion
		);
	}
	public static string toProfileString (
		string _time,
		int _cash,
		int _coin,
		int _character,
		int _gun,
		int _version
	) {
		// Fields run time, cash, coin, character, gun, version, for example "T|500|20|3|7|2"; a
		// "|" inside the time would shift every later field when parsed.
		return _time +
		DATA_SEPERATOR + _cash +
		DATA_SEPERATOR + _coin +
		DATA_SEPERATOR + _character +
		DATA_SEPERATOR + _gun +
		DATA_SEPERATOR + _version;
	}

	public static string[] parseProfileString(string profile) {
		// Splits on the first character of the separator; a null profile gives null, and each
		// field comes back as a string.
		return (profile != null) ? profile.Split(DATA_SEPERATOR[0]) : null;
	}


}
