/*
 * Runs the help screen. It adapts the about text and buttons to build flags, and sends the back
 * key and back button either out of the event page or to the main menu. It also redeems reward
 * codes through a Parse query. A redemption runs as a coroutine that sets isPause, so Update and
 * the button handlers ignore input until the result is applied, and a second code cannot be
 * submitted meanwhile. A found, unclaimed reward is marked received, credited as coin or cash,
 * saved, and reported in resultText using LevelData strings.
 */
using System;
using System.Collections;
using Boo.Lang;

using Paladin.Util;
using PreviewLabs;

using Parse;
using UnityEngine;

[Serializable]
public class HelpHandler : MonoBehaviour
{
    public UIPanel helpPanel;

    public TabHandler tabHandler;

    public MainMenuHandler mainMenuHandler;

    public Color fadeColor = Color.white;

    public UILabel aboutString;
    public UIButton mailButton;

    /// <summary>
    /// Two about texts with ##1 placeholders. Start fills the first with a VELNENO_Publisher entry
    /// and the second with the bundle version. Replace swaps every ##1 in the chosen text.
    /// </summary>
    string[] VELNENO_AboutString = new[]{"示例开发商为《Q版反恐精英2》游戏的软件著作权人。示例开发商授权##1在中国大陆从事本游戏的商业运营。##1" + "同时负责处理本游戏运营的相关客户服务及技术支持。\n\n" + "##1" + "\n客服电话:000-00000000\n客服邮箱:support@publisher.example"
                                        ,"中文名称：Q版反恐精英2\n游戏类型：射击类\n版本：##1\n公司名称：示例发行商乙\n客服电话：000-00000000\n客服邮箱：support@publisher.example\n免责声明：\n    本游戏的版权归示例发行商乙所有，游戏中的文字、图片等诶荣均为游戏版本所有者的个人态度和立场，中国电信对此不承担任何法律责任。"
                                       };
    int Index_CM_MM = 0;
    int Index_CT = 1;
    int Index_CU_UNION = 2;
    string[] VELNENO_Publisher = new[]{"示例发行商甲", "示例发行商乙", "示例发行商丙"};
    
    public UIButton eventButton;
    public GameObject eventPage;
    public UIInput uiInput;
    public UILabel resultText;

    private bool isEventPage = false;

    /// <summary>
    /// When useVELNENO_IAP is set, tab 2 is turned off and the mail button is hidden; mailButton
    /// may be unassigned, hence the null check. The event button shows only when useParse is set,
    /// and fixButton only when PlayerPrefsX.hasExternalRecord() is true.
    /// </summary>
    void Awake()
    {
        if (ConstInstance.useVELNENO_IAP)
        {
            //在第三方計費中,不方便讓使用者連出APP啟用外部網頁.
            tabHandler.setTabIndex(2, false);
            if (mailButton != null)
                mailButton.gameObject.SetActive(false);
        }

        eventButton.gameObject.SetActive(ConstInstance.useParse);
        
        fixButton.gameObject.SetActive(PlayerPrefsX.hasExternalRecord());
    }

    void Start()
    {            
        if (ConstInstance.useVELNENO_IAP && aboutString != null)
        {
            aboutString.pivot = UIWidget.Pivot.Top;
            // useVELNENO_CMIAP or useVELNENO_MMIAP builds get publisher entry 0, and
            // useVELNENO_CTIAP builds get the second text with the version. Any other
            // useVELNENO_IAP build falls through to publisher entry 2.
            if (ConstInstance.useVELNENO_CMIAP || ConstInstance.useVELNENO_MMIAP)
                aboutString.text = VELNENO_AboutString[0].Replace("##1", VELNENO_Publisher[Index_CM_MM]);
            else if (ConstInstance.useVELNENO_CTIAP)
                aboutString.text = VELNENO_AboutString[1].Replace("##1", ConstInstance.bundleVersion);
            else
                aboutString.text = VELNENO_AboutString[0].Replace("##1", VELNENO_Publisher[Index_CU_UNION]);
            aboutString.pivot = UIWidget.Pivot.TopLeft;
        }
    }

    bool isPause = false;

    /// <summary>
    /// The back key closes the event page if it is open and otherwise returns to the main menu. It
    /// is ignored while a reward query is pending.
    /// </summary>
    void Update()
    {
        if (isPause) return;

        if (Utility.onBack_check())
        {
            if (isEventPage)
                OnButtonCancelEvent();
            else
                OnButtonBack2();
        }
    }

    public void showPage(bool isShow)
    {
        NGUITools.SetActive(helpPanel.gameObject, isShow);
    }

    public void OnButtonBack(GameObject gameObject)
    {
        if (isPause) return;

        ConstInstance.PlaySound((int)SoundIdx.Button);

        if (Debug.isDebugBuild) Debug.Log("HelpHandler OnButtonBack()");

        OnButtonBack2();
    }

    public void OnButtonBack2()
    {
        showPage(false);
        mainMenuHandler.showPage(true);
    }

    public void OnButtonMail(GameObject gameObject)
    {
        if (isPause) return;

        ConstInstance.PlaySound((int)SoundIdx.Button);

        if (Debug.isDebugBuild) Debug.Log("HelpHandler OnButtonMail()");

        Application.OpenURL(ConstInstance.webURL[(int)URL_TYPE.EMail]);
        FlurryUtil.FlurryWebLink(ConstInstance.webURL[(int)URL_TYPE.EMail]);
    }

    public void OnButtonEvent()
    {
        isEventPage = true;
        eventPage.SetActive(true);
    }
    public void OnButtonCancelEvent()
    {
        if (isPause) return;

        isEventPage = false;
        eventPage.SetActive(false);
    }

    public void OnButtonEventGet()
    {
        if (isPause) return;

        StartCoroutine( checkGameReward() );
    }

    /// <summary>
    /// When offline or given an empty code, the coroutine ends without touching the UI. Otherwise
    /// it shows string 5, blocks input and waits for the query. A missing record then gives string
    /// 6, an already received one gives string 7, and a fresh one is credited.
    /// </summary>
    public IEnumerator checkGameReward()
    {
   		if( Application.internetReachability==NetworkReachability.NotReachable)
		{	
            if (Debug.isDebugBuild) Debug.LogWarning("網路不可連上網:");
            yield break;
        }

        string checkKey = uiInput.value;
        if (Debug.isDebugBuild) Debug.LogWarning("檢查序號:" + checkKey);
        if (checkKey != string.Empty)
        {
            resultText.text = LevelData.getString(5);

            isPause = true;

            yield return StartCoroutine(ParseGameReward.getInstance().query(checkKey) );

            ParseObject reward = ParseGameReward.getInstance().getQueryResult();
            if (reward != null)
            {
                bool received = reward.Get<bool> ("received");
                if ( !received )
                {
                    int rewardType = reward.Get<int> ("type");
                    int rewardValue = reward.Get<int> ("value");
                    if (Debug.isDebugBuild)
                    {
                        string rewardInfo = reward.Get<string> ("info");
                        Debug.Log(rewardInfo);
                        Debug.Log("Type: " + rewardType);
                        Debug.Log("Value: " + rewardValue);
                    }
                    // The record is flagged as received before the player is credited and the save
                    // file is written.
                    ParseGameReward.getInstance().updateReceived(reward);

                    // Type 0 credits coin; any other type credits cash. For type 1 and value 500,
                    // cash grows by 500, and string 8 gets "500" for ##1 and string 10 for ##2.
                    if (rewardType == 0)
                        ConstInstance.updatePlayerCoin(rewardValue);
                    else
                        ConstInstance.updatePlayerCash(rewardValue);
                    ConstInstance.writeFile(true);

                    resultText.text = LevelData.getString(8).Replace("##1", "" + rewardValue)
                                                            .Replace("##2", "" + LevelData.getString((rewardType == 0) ? 9 : 10));
                }
                else
                {
                    if (Debug.isDebugBuild) Debug.LogWarning("此序號獎勵已領取!!!");
                    resultText.text = LevelData.getString(7);
                }
            }
            else
            {
                if (Debug.isDebugBuild) Debug.LogError("查無此序號!!!");
                resultText.text = LevelData.getString(6);
            }
            // Input is unblocked on every path that reached the query.
            isPause = false;
        }
    }

    public UIButton fixButton;

    /// <summary>
    /// Quits the app only when PlayerPrefsX.copyExternalFile() returns true; on false the screen
    /// stays as it is.
    /// </summary>
    public void OnButtonFix()
    {
        if (PlayerPrefsX.copyExternalFile())
            Application.Quit();
    }
}
