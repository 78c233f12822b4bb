/*
 * Fills one gift cell from [day, type, amount]; type 0 shows the cash sprite, any other value the
 * diamond.
 */
using UnityEngine;

public class DailyItem : MonoBehaviour {
  public UILabel day;
  public UISprite icon;
  public UILabel amount;

  public void setProperty(int[] dailyItem) {
    day.text = LevelData.getDailyGiftDayString(dailyItem[0]);
    icon.spriteName = (dailyItem[1] == 0) ? "gift_cash" : "gift_diamond";
    amount.text = "" + dailyItem[2];
  }
}
