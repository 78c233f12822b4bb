/*
 * Plain serializable holders with public fields only, one for a player's ranking entry and one for
 * gift data; "@event" escapes the C# keyword.
 */
using UnityEngine;

[System.Serializable]
public class UserInfoBBS {

	public string id;
	public int playerIdx;
	public int flagIdx;
	public int friends;
	public int totalKill;
	public int weekKill;
	public int oldRank;
	public int weekRank;

}

[System.Serializable]
public class GiftDataBBS {

	public string VIPID;
	public string text;
	public int @event;
	public int gold;

}
