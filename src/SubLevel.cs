/*
 * Shows one campaign level tile: setLevelData reads level and progress tables for a main and sub
 * index, then sets the title, score, lock icon, stars and focus mask. Lock state is set before
 * focus because a locked tile can never be focused.
 */
using System;
using UnityEngine;

[Serializable]
public class SubLevel : MonoBehaviour
{
	public UILabel levelText;

	public UILabel scoreText;

	public UILabel scoreValue;

	public UISprite levelmap;

	public UISprite maskSprite;

	public UISprite lockSprite;

	public UISprite[] starSprite;

	private int mainLevelIndex;

	private int itemIndex;

	private int starLevel;

	private bool isLocaked;

	private bool isFocus;

	/// <summary>
	/// One row per build locale, indexed by ConstInstance.buildLocal.
	/// </summary>
	[NonSerialized]
	public static string[][] SubLevel_Text = new string[5][]
	{
		new string[1] { "Score: " },
		new string[1] { "Score: " },
		new string[1] { "分数: " },
		new string[1] { "分數: " },
		new string[1] { "Score: " }
	};

	public SubLevel()
	{
		starSprite = new UISprite[3];
		mainLevelIndex = 1;
		isLocaked = true;
	}

	public virtual void setLevelData(int mainIndex, int subIndex, string map, bool focus)
	{
		mainLevelIndex = mainIndex;
		setItemIndex(subIndex);
		levelmap.spriteName = map;
		int[] levelData = LevelData.getLevelData(mainIndex, subIndex);
		int missionMode = levelData[0];
		// Main index 0 gets no number prefix; otherwise main 2, sub 0 gives "2-1 " before the mode
		// text.
		levelText.text = ((mainIndex != 0) ? mainIndex + "-" + (subIndex + 1) + " " : string.Empty) + LevelData.GameMode_Mission_Text[(int)ConstInstance.buildLocal][0][missionMode];
		setScore(mainIndex, subIndex);
		// A stored 0 in the level's first campaign field means locked; the second field is its
		// star count.
		setLocked(ConstInstance.CampaignLevelData[mainIndex][subIndex][0] == 0);
		setStarLevel(ConstInstance.CampaignLevelData[mainIndex][subIndex][1]);
		// Focus needs an unlocked tile, so a locked tile always keeps its mask.
		setFocus(focus && !isLocaked);
	}

	public virtual void setItemIndex(int index)
	{
		itemIndex = index;
	}

	public virtual int getItemIndex()
	{
		return itemIndex;
	}

	public virtual void setLocked(bool locked)
	{
		isLocaked = locked;
		lockSprite.gameObject.SetActive(locked);
	}

	public virtual void setScore(int mainIndex, int subIndex)
	{
		// Only the tile at main 0, sub 0 hides its score, showing blank labels instead.
		bool showScore = mainIndex != 0;
		if (mainIndex == 0)
		{
			showScore = subIndex != 0;
		}
		scoreText.text = ((!showScore) ? " " : SubLevel_Text[(int)ConstInstance.buildLocal][0]);
		scoreValue.text = ((!showScore) ? " " : string.Empty + ConstInstance.SubLevelData[0][mainIndex][subIndex][2]);
	}

	public virtual bool getLocked()
	{
		return isLocaked;
	}

	public virtual void setStarLevel(int _starLevel)
	{
		starLevel = _starLevel;
		for (int i = 0; i < starSprite.Length; i++)
		{
			// Shows the first starLevel sprites; a value of 0 hides all of them and values above
			// the array length show all.
			starSprite[i].gameObject.SetActive(i < starLevel);
		}
	}

	public virtual int getStarLevel()
	{
		return starLevel;
	}

	public virtual void setFocus(bool focus)
	{
		isFocus = focus;
		// The mask covers every tile that is not focused.
		maskSprite.gameObject.SetActive(!isFocus);
	}

	public virtual void setButtonMessageTarget(GameObject gameObject)
	{
		// Routes this tile's button messages to the given object.
		UIButtonMessage buttonMessage = (GetComponent(typeof(UIButtonMessage)) as UIButtonMessage);
		buttonMessage.target = gameObject;
	}
}
