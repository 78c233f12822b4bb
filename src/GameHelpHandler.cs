/*
 * Shows a help panel, blinks the continue sprite, and waits for the back key or a finished touch.
 * doContinue plays the button sound and hides the panel.
 */
using UnityEngine;
using Paladin.Util;

[System.Serializable]
public class GameHelpHandler : MonoBehaviour {
    public GameObject gameHelpPanel;
    public GameControlBase gameControl;
    public UISprite continueSprite;
    public float continueFlashTime=1;
    
    float continuePassTime;
    bool isPause=true;

    [HideInInspector]
    public bool isShow;

    public virtual void showGameHelp(bool _isShow)
    {
        isShow=_isShow;
        NGUITools.SetActive(gameHelpPanel,isShow);
        // Update runs only while the panel is shown.
        isPause=!isShow;
    }

    public virtual void Update()
    {
        if(isPause) return;
        if(Utility.onBack_check()) doContinue();
        else
        {
            // Only the first touch counts, and only in the frame it ends.
            if(Input.touchCount!=0)	if(Input.GetTouch(0).phase==TouchPhase.Ended) doContinue();
            
            continuePassTime+=Time.deltaTime;
            // With continueFlashTime at 1, the sprite flips visibility about once a second.
            if(continuePassTime>=continueFlashTime)
            {
                continueSprite.gameObject.SetActive(!continueSprite.gameObject.activeInHierarchy);
                continuePassTime=0;
            }
        }
    }

    public virtual void doContinue() {
        ConstInstance.PlaySound((int)SoundIdx.Button);
        isPause=true;
        showGameHelp(false);
    }

    public virtual void Main() {
    }
}
