using System;
using UnityEngine;

[Serializable]
public class GameUnlockHandler : MonoBehaviour
{
    public UILabel unlockInfo;
    public GameObject unlockPanel;
    public UICamera resultCamera;

    InputControl playSoundScript;

    /// <summary>
    /// Only set to a GameResultHandler when the caller's mode is GamePage, and read back on quit
    /// under the same mode check.
    /// </summary>
    OptionMode prePageOption;
    GameResultHandler prePageHandler;

    public virtual void Start()
    {
    }
    public virtual void setDisplayData(GameObject gameObject, OptionMode mode, int gameMode, int stage)
    { 
        prePageOption = mode;
        switch (prePageOption)
        {
            case OptionMode.GamePage:
                prePageHandler = gameObject.GetComponent(typeof(GameResultHandler)) as GameResultHandler;
                break;
            default: break;
        }
        // Takes entry 2 of the unlock strings for the build locale and swaps "##1" for the stage
        // number, so stage 3 turns "##1" into "3".
        unlockInfo.text = LevelData.UnlockString[((int)ConstInstance.buildLocal)][2].Replace("##1", string.Empty + stage);
        unlockInfo.pivot = UIWidget.Pivot.Left;
    }

    public virtual void showPage(bool isShow)
    {
        NGUITools.SetActive(unlockPanel.gameObject, isShow);
        // The result camera is switched off while the unlock panel shows and back on when it
        // hides.
        resultCamera.enabled = !isShow;
    }
    // Update is called once per frame
    public virtual void Update()
    {
        // Either the back check or a single touch that has begun or is held closes the panel.
        if (Paladin.Util.Utility.onBack_check())
        {
            OnButtonQuit();
        }
        else if (Input.touchCount == 1 && ((Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(0).phase == TouchPhase.Stationary) ))
        {
            OnButtonQuit();
        }
    }
    //從Pass the preiview page 離開
    public virtual void OnButtonQuit()
    {
        ConstInstance.PlaySound((int)SoundIdx.Button);

        showPage(false);

        switch (prePageOption)
        {
            case OptionMode.GamePage:
                // Unpauses the result page and then checks whether another unlock popup should
                // follow.
                prePageHandler.setPopPause(false);
                prePageHandler.checkUnlockPopUp();
                break;
            default: break;
        }
    }

    public virtual void Main()
    {
    }
}
