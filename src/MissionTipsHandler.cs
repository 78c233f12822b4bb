using UnityEngine;
using Paladin.Util;

/// <summary>
/// The mission tips shown while a level loads: the stage and its mission, until the player
/// touches the screen or presses back.
/// </summary>
[System.Serializable]
public class MissionTipsHandler : MonoBehaviour {
	public GameObject missionTipsPanel;
	public UILabel stageText;
	public UILabel missionText;
	bool isPause=true;

	[HideInInspector]
	public bool isShow;

	public virtual void showMissionTips(bool _isShow)
	{
		isShow=_isShow;
		if(isShow) {
			int[] levelData=LevelData.getLevelData();
			if(stageText) stageText.text=ConstInstance.mainLevelSelectIndex+"-"+(ConstInstance.subLevelSelectIndex+1);
			if(missionText) missionText.text=LevelData.GameMode_Mission_Text[(int)ConstInstance.buildLocal][(int)Mission_Prefix.Stage][levelData[(int)LEVEL_DATA_COL.LEVEL_GAME_MODE]];
		}
		NGUITools.SetActive(missionTipsPanel,isShow);
		isPause=!isShow;
	}

	public virtual void Update()
	{
		if(isPause) return;
		if(Utility.onBack_check()) doContinue();
		else if(Input.touchCount!=0 && Input.GetTouch(0).phase==TouchPhase.Ended) doContinue();
	}

	public virtual void doContinue() {
		ConstInstance.PlaySound((int)SoundIdx.Button);
		showMissionTips(false);
	}
}
