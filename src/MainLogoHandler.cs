/*
 * Plays the startup splash as a frame-driven state machine: an optional third-party logo, then the
 * main logo, then the title. Each is revealed by fading uiMask's alpha to 0 and hidden by fading
 * it back to 1, and the next object is swapped in at full alpha. Once the title has faded in, the
 * audio object starts and, in cloud-save builds, a one-time confirm dialog may appear. While the
 * dialog is open the title ignores input and the popup camera is enabled. A touch or the back key
 * on the title loads MainMenu once.
 */
using System;
using System.Collections;

using Paladin.Util;
using Prime31;

using UnityEngine;

[Serializable]
public class MainLogoHandler : MonoBehaviour
{
    public UISprite uiMask;
    public GameObject logo3rdGameObject;
    public GameObject logoGameObject;
    public GameObject titleGameObject;
    public GameObject audioGameObject;
    public UILabel versionText;

    public float logoDisplayTime = 2.0f;
    public UISprite continueSprite;
    public float continueFlashTime = 1.0f;

    public UICamera uiCamera_Main;
    public UICamera uiCamera_PopUp;
    public GameObject ConfirmPage;
    public UILabel ConfirmTitle;
    public UILabel ConfirmInfo;
    /// <summary>
    /// Set by setConfirmDialog; while true, the title screen ignores touches and the back key.
    /// </summary>
    bool isConfirmPage = false;

    /// <summary>
    /// Stops OnButtonEnable from running again while sign-in is still in progress.
    /// </summary>
    private bool isGPGSLogin = false;
     
    private float logoPassTime = 0;
    private float continuePassTime = 0;

    private bool isContinued = false;

    /// <summary>
    /// Status values, listed in the order the splash passes through them.
    /// </summary>
    private int FADE_IN_3rdLOGO = 0;
    private int SHOW_3rdLOGO = 1;
    private int FADE_OUT_3rdLOGO = 2;
    private int FADE_IN_LOGO = 3;
    private int SHOW_LOGO = 4;
    private int FADE_OUT_LOGO = 5;
    private int FADE_IN_TITLE = 6;
    private int SHOW_TITLE = 7;

    private int status;

    public MainLogoHandler()
    {
        // Only useVELNENO_CTIAP builds start with the third-party logo; all others begin by fading
        // in the main logo.
        status = ConstInstance.useVELNENO_CTIAP ? FADE_IN_3rdLOGO : FADE_IN_LOGO;
    }

    void Awake()
    {
        // Kept inactive until the title has fully faded in.
        audioGameObject.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {
        // This shorter time is never reset, so on this path the main logo also stays up for 1.5 s.
        if(status == FADE_IN_3rdLOGO)
            logoDisplayTime = 1.5f;
        NGUITools.SetActive(logo3rdGameObject, status == FADE_IN_3rdLOGO);
        NGUITools.SetActive(logoGameObject, !(status == FADE_IN_3rdLOGO));
        NGUITools.SetActive(titleGameObject, false);

        // For version 1.2.0 with code 15 this reads v1.2.0(15), with the survey text appended when
        // isForSurvey is set.
        versionText.text = "v" + ConstInstance.bundleVersion + "(" + ConstInstance.bundleVersionCode + ")" + (!ConstInstance.isForSurvey ? string.Empty : ConstInstance.forSurveyText);
    }

    void Update()
    {
        // Alpha moves by Time.deltaTime each frame, so a full fade takes about one second; at 60
        // fps that is about 60 steps of 0.0167. The final step is clamped to exactly 0 or 1 before
        // the state changes.
        if (status == FADE_IN_3rdLOGO)
        {
            //將uiMask漸隱
            if (uiMask.color.a - Time.deltaTime <= 0)
            {
                uiMask.color = new Color(uiMask.color.r, uiMask.color.g, uiMask.color.b, 0);
                status = SHOW_3rdLOGO;
                logoPassTime = 0;
            }
            else
                 uiMask.color = new Color(uiMask.color.r, uiMask.color.g, uiMask.color.b, uiMask.color.a - Time.deltaTime);
        }
        else if (status == SHOW_3rdLOGO)
        {
            logoPassTime += Time.deltaTime;
            // Counted from the end of the fade-in, since logoPassTime was zeroed on entering this
            // state.
            if (logoPassTime > logoDisplayTime)
                status = FADE_OUT_3rdLOGO;
        }
        else if (status == FADE_OUT_3rdLOGO)
        {
            //將uiMask漸顯
            if (uiMask.color.a + Time.deltaTime >= 1)
            {
                uiMask.color = new Color(uiMask.color.r, uiMask.color.g, uiMask.color.b, 1);
                status = FADE_IN_LOGO;
                NGUITools.SetActive(logo3rdGameObject, false);
                NGUITools.SetActive(logoGameObject, true);
            }
            else
                uiMask.color = new Color(uiMask.color.r, uiMask.color.g, uiMask.color.b, uiMask.color.a + Time.deltaTime);
        }
        else if (status == FADE_IN_LOGO)
        {
            //將uiMask漸隱
            if (uiMask.color.a - Time.deltaTime <= 0)
            {
                uiMask.color = new Color(uiMask.color.r, uiMask.color.g, uiMask.color.b, 0);
                status = SHOW_LOGO;
                logoPassTime = 0;
            }
            else
                 uiMask.color = new Color(uiMask.color.r, uiMask.color.g, uiMask.color.b, uiMask.color.a - Time.deltaTime);
        }
        else if (status == SHOW_LOGO)
        {
            logoPassTime += Time.deltaTime;
            if (logoPassTime > logoDisplayTime)
                status = FADE_OUT_LOGO;
        }
        else if (status == FADE_OUT_LOGO)
        {
            //將uiMask漸顯
            if (uiMask.color.a + Time.deltaTime >= 1)
            {
                uiMask.color = new Color(uiMask.color.r, uiMask.color.g, uiMask.color.b, 1);
                status = FADE_IN_TITLE;
                NGUITools.SetActive(logoGameObject, false);
                NGUITools.SetActive(titleGameObject, true);
            }
            else
                uiMask.color = new Color(uiMask.color.r, uiMask.color.g, uiMask.color.b, uiMask.color.a + Time.deltaTime);
        }
        else if (status == FADE_IN_TITLE)
        {
            //將uiMask漸隱
            if (uiMask.color.a - Time.deltaTime <= 0)
            {
                uiMask.color = new Color(uiMask.color.r, uiMask.color.g, uiMask.color.b, 0);
                audioGameObject.SetActive(true);
                status = SHOW_TITLE;
                
                // Cloud save is decided once. If the setting is already on, it is only marked
                // checked and saved. Otherwise the dialog opens, but only when ConfirmPage is
                // assigned; without it the check stays pending.
                if (ConstInstance.useCloudSave && !ConstInstance.cloudSaveChecked)
                {
                    if (ConstInstance.GameSettings[(int)GameSetting.CloudSave] == 1)
                    {
                        ConstInstance.cloudSaveChecked = true;
                        ConstInstance.storeData(StoreDataType.GameSettings, true);
                        ConstInstance.writeFile();
                    }
                    else if (ConfirmPage)
                    {
                        StartCoroutine(setConfirmDialog(true));
                    }
                }
            }
            else
                uiMask.color = new Color(uiMask.color.r, uiMask.color.g, uiMask.color.b, uiMask.color.a - Time.deltaTime);
        }
        else if (status == SHOW_TITLE)
        {
            if (isContinued) return;
            if (isConfirmPage) return;

            // Both the back key and any touch continue; while waiting, the prompt sprite toggles
            // every continueFlashTime seconds.
            if (Utility.onBack_check())
                doContinue();
            else
            {
                if (Input.touchCount != 0)
                    doContinue();

                //畫面點擊閃爍
                continuePassTime += Time.deltaTime;
                if (continuePassTime >= continueFlashTime)
                {
                    continueSprite.gameObject.SetActive(!continueSprite.gameObject.activeInHierarchy);
                    continuePassTime = 0;
                }
            }
        }
    }

    /// <summary>
    /// Later touches or back presses return early, so the MainMenu load is started only once.
    /// </summary>
    public virtual void doContinue()
    {
        if (!isContinued)
            isContinued = true;
        else
            return;

        ConstInstance.PlaySound((int)SoundIdx.Button);
        ConstInstance.instance.levelLoadFade.FadeAndLoadLevel("MainMenu", true);
    }

    /// <summary>
    /// All work is done as soon as the coroutine starts. The dialog text is refreshed only when
    /// showing, and exactly one of the main and popup UI cameras is left enabled.
    /// </summary>
    public virtual IEnumerator setConfirmDialog(bool _show)
    {
        isConfirmPage = _show;
        
        if (_show)
        {
            ConfirmTitle.text = LevelData.CloudSaveCheckString[(int)ConstInstance.buildLocal][0];
            ConfirmInfo.text = LevelData.CloudSaveCheckString[(int)ConstInstance.buildLocal][1];
        }

        NGUITools.SetActive(ConfirmPage, _show);
        uiCamera_Main.enabled = !_show;
        uiCamera_PopUp.enabled = _show;

        if(!_show)
            yield return null;
    }

    //====================
    //  Dialog Event
    public virtual IEnumerator OnButtonEnable(GameObject gameObject)
    {
        if (Debug.isDebugBuild) Debug.Log("MainLogoHandler OnButtonEnable()");

        if (isGPGSLogin)
            yield break;

        isGPGSLogin = true;

        // Nothing changes once the choice has been made. If not signed in, it waits for
        // authentication, then records the outcome. Success turns cloud save on and closes the
        // dialog; failure turns it off but leaves the dialog open. Either way the choice is marked
        // checked and written out.
        if (!ConstInstance.cloudSaveChecked)
        {
            if (!PlayGameServices.isSignedIn())
            {
                yield return StartCoroutine(MyGPGSEventListener.Instance.authenticate());
            }

            if(PlayGameServices.isSignedIn())
            {
                ConstInstance.GameSettings[(int)GameSetting.CloudSave] = 1;
                ConstInstance.isCloudSave = true;

                StartCoroutine(setConfirmDialog(false));
            }
            else
            {
                ConstInstance.GameSettings[(int)GameSetting.CloudSave] = 0;
                ConstInstance.isCloudSave = false;
            }
            ConstInstance.cloudSaveChecked = true;

            ConstInstance.storeData(StoreDataType.GameSettings, true);
            ConstInstance.writeFile();
        }

        isGPGSLogin = false;
    }
    /// <summary>
    /// Declining closes the dialog, turns cloud save off and saves the choice. Because
    /// cloudSaveChecked is now true, Update will not open the dialog again.
    /// </summary>
    public virtual void OnButtonCancel()
    {
        if (Debug.isDebugBuild) Debug.Log("MainLogoHandler OnButtonCancel()");

        StartCoroutine(setConfirmDialog(false));

        ConstInstance.GameSettings[(int)GameSetting.CloudSave] = 0;
        ConstInstance.isCloudSave = false;
        ConstInstance.cloudSaveChecked = true;

        ConstInstance.storeData(StoreDataType.GameSettings, true);
        ConstInstance.writeFile();
    }
}
