/*
 * Shows the revive prompt with the player's coin balance and the coin price of reviving, plus a
 * countdown bar unless the VELNENO store is in use. showReviveConfirm opens or closes the panel
 * and sets a deadline. Update shrinks the bar from that deadline each frame and stops once it
 * passes. updateCoin compares the balance with getReviveCost through checkReviveCost.
 */
using UnityEngine;

[System.Serializable]
public class GameReviveHandler : MonoBehaviour
{
	public GameObject uiPanel;
	public UISprite timeBar_value;
	public UISprite timeBar_bg;
	
	public UILabel revive_Cost;
	public UILabel own_Coin;
	public UILabel revive_Info;

	private float timeLeft;
	private float timeCount;
	private float timePass;
	private bool isShow;

	// Use this for initialization
	public void Start ()
	{		
		if(!ConstInstance.useVELNENO_IAP)
			revive_Info.text = LevelData.ReviveString[(int)ConstInstance.buildLocal][0];
	}
	
	public bool checkReviveCost()
	{
		return ConstInstance.getPlayerCoin() >= getReviveCost();
	}
	
	public int getReviveCost()
	{
		// Cost grows by one for every two main levels, e.g. index 1 or 2 gives 1, index 5 gives 3.
		// With the VELNENO store the cost is a flat 60.
		var subLevel = (ConstInstance.mainLevelSelectIndex-1) / 2;
		return (ConstInstance.useVELNENO_IAP) ? 60 : (subLevel + 1);
	}
	

	public void showReviveConfirm(bool _isShow, float _timeCount)
	{		
		isShow = _isShow;
		NGUITools.SetActive(uiPanel, isShow);
		if(isShow) {
			if(!ConstInstance.useVELNENO_IAP) {
				timeCount = _timeCount;
				// timePass is an absolute deadline on the real-time clock, so the countdown is not
				// affected by Time.timeScale.
				timePass = Time.realtimeSinceStartup + timeCount;
			}
			updateCoin();
			revive_Cost.text = "" + getReviveCost();
		}
	}
	
	public void Update()
	{
		if(!ConstInstance.useVELNENO_IAP && isShow) {
			timeLeft = timePass - Time.realtimeSinceStartup;
			// The bar stays visible while at least a second remains. In the last second it is
			// hidden on every fifth frame (frameCount divisible by 5), which makes it blink.
			NGUITools.SetActive(timeBar_value.gameObject,  (timeLeft > 0 && timeLeft >= 1) || (timeLeft < 1 && Time.frameCount % 5 > 0) );
			
			if(timeLeft>0) {
				// Width is the share of time left. For example, 3 s of 6 on a 200-wide background
				// gives 100.
				timeBar_value.width = (int)(timeLeft * timeBar_bg.width / timeCount);
				timeBar_value.color = (timeLeft >= 1) ? Color.yellow : Color.red;
			} else
				isShow = false;			
		}
	}
	
	public void updateCoin()
	{
		own_Coin.text = "" + ConstInstance.getPlayerCoin();
		own_Coin.color = (checkReviveCost()) ? Color.white : Color.red;
	}
}
