/*
 * Drives a seven-day daily gift pop-up. setDayCount picks a week row of LevelData.DailyGiftData
 * and a day slot, fills the seven DailyItem cells and moves the focus sprite to today.
 * OnButtonAwardReceived then credits today's reward as cash or coin, records it through
 * ConstInstance, saves, and hides the page a second later. showPage enables the pop-up camera
 * while the page is up and disables the other two.
 */
using System.Collections;
using UnityEngine;
using Paladin;
using Paladin.Util;

public class DailyGiftHandler : MonoBehaviour {
  public UnityEngine.GameObject dailyGiftPanel; // Pop-up

  public UICamera uiCamera_Main; // two to turn on/off
  public UICamera uiCamera_Tab;
  public UICamera uiCamera_PopUp;

  /// <summary>
  /// Seven cells, one per weekday; setDayCount indexes them by dayIndex, 0 to 6.
  /// </summary>
  public DailyItem[] dailyItems = new DailyItem[7];
  public UISprite itemFocus;
  public UILabel cashText;
  public UILabel coinText;
  public UILabel title;

  private int currentCash;
  private int currentCoin;

  public int testDay = 14;
  private int dayCount;
  private int weekCount;
  private int dayIndex;

  /// <summary>
  /// Set on the first award and never cleared here, so repeated clicks or back checks grant at most
  /// once.
  /// </summary>
  private bool hasReceieved;

  void Start() {
    title.text = LevelData.DailyGiftString[(int) ConstInstance.buildLocal][1];
    updateCash();
    updateCoin();
  }

  void Update() {
    if (Utility.onBack_check()) StartCoroutine(OnButtonAwardReceived(gameObject));
  }

  public void showPage(bool isShow) {
    NGUITools.SetActive(dailyGiftPanel, isShow);
    uiCamera_Main.enabled = !isShow;
    uiCamera_Tab.enabled = !isShow;
    uiCamera_PopUp.enabled = isShow;
  }
  
  public void setDayCount() {
    setDayCount(testDay);
  }
  
  public void setDayCount(int _dayCount) {
    // Converts the 1-based day to 0-based. Day 10 gives dayCount 9, dayIndex 2 and tmpWeekCount 1,
    // so the labels read days 8 to 14.
    dayCount = _dayCount - 1;
    dayIndex = dayCount % 7;
    int tmpWeekCount = dayCount / 7;
    // Clamped so days past the end of the table reuse its last row, while the day labels keep
    // counting from the unclamped week.
    weekCount = Mathf.Min(tmpWeekCount, LevelData.DailyGiftData.Length - 1);
    
    for (int i = 0; i < dailyItems.Length; i++) {
      dailyItems[i].setProperty(new int[]{tmpWeekCount * 7 + i + 1, LevelData.DailyGiftData[weekCount][i][0], LevelData.DailyGiftData[weekCount][i][1]});
    }

    Vector3 focusPosition = itemFocus.transform.position;
    focusPosition.x = dailyItems[dayIndex].transform.position.x;
    itemFocus.transform.position = focusPosition;
  }
  
  public void updateCash() {
    currentCash = ConstInstance.getPlayerCash();
    cashText.text = "" + currentCash;
    cashText.color = (currentCash == 0) ? Color.red : Color.white;
  }
  
  public void updateCoin() {
    currentCoin = ConstInstance.getPlayerCoin();
    coinText.text = "" + currentCoin;
    coinText.color = (currentCoin == 0) ? Color.red : Color.white;
  }
  
  public IEnumerator OnButtonAwardReceived(GameObject gameObject) {
    if (hasReceieved) yield break;
    hasReceieved = true;
    ConstInstance.PlaySound((int)SoundIdx.Button2);
    if (Debug.isDebugBuild) Debug.Log("DailyGidtHandler OnButtonAwardReceived()");
    
    // Column 0 is the reward type (0 means cash) and column 1 the amount, both taken from the row
    // and slot that setDayCount chose.
    if (LevelData.DailyGiftData[weekCount][dayIndex][0] == 0) {
      ConstInstance.updatePlayerCash(LevelData.DailyGiftData[weekCount][dayIndex][1]);
      updateCash();
    } else {
      ConstInstance.updatePlayerCoin(LevelData.DailyGiftData[weekCount][dayIndex][1]);
      updateCoin();
    }
    
    ConstInstance.receivedDailyGift();
    ConstInstance.writeFile(true);
    yield return new WaitForSeconds(1f);
    showPage(false);
  }
}
