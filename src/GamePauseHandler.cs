/*
 * Drives the in-game pause menu. Its buttons go through gameControl.showPauseMenu, which sets time
 * scale and then calls showPauseMenu here to switch the pause panel, game panel and banner ads.
 * Once OnButtonExit sets isQuit, the menu no longer opens or changes.
 */
using UnityEngine;
using Paladin.Util;

[System.Serializable]
public class GamePauseHandler : MonoBehaviour {
    public OptionHandler optionHandler;
    public GameObject pausePanel;
    public GameObject gamePanel;
    public GameControlBase gameControl;
    
    protected bool isPause;
    protected bool isQuit;
    
    private object adViewer;
    private object adViewer2;

    private int pauseKeyFrame;
    
    public virtual void Start() {
        ADInit();
    }

    /// <summary>
    /// Builds viewers from the first enabled option in the chain. adViewer holds a banner viewer
    /// and adViewer2 an offer-wall viewer, and the Umeng branch may set both. The early return only
    /// applies once a banner viewer exists.
    /// </summary>
    public virtual void ADInit() {
        if(adViewer!=null) return;
        if(ConstInstance.useAdMob) {
            adViewer=new AdMobViewer((int)ConstInstance.operatorChannel,(int)ConstInstance.buildLocal);
        }
        else if(ConstInstance.useAdwo) {
            adViewer=new AdwoViewer((int)ConstInstance.operatorChannel,(int)ConstInstance.buildLocal);
        }
        else if(ConstInstance.useUmeng) {
            adViewer=new UmengViewer((int)ConstInstance.operatorChannel,(int)ConstInstance.buildLocal);
            if(ConstInstance.usePaladinJinOfferWall) adViewer2=new PaladinJinViewer();
        }
        else if(ConstInstance.usePaladinJinOfferBanner) adViewer=new PaladinJinViewer();
        else if(!ConstInstance.usePaladinJinOfferBanner && ConstInstance.usePaladinJinOfferWall) adViewer2=new PaladinJinViewer();
        else if(ConstInstance.useYijifenOfferWall) adViewer2=YijifenViewer.Instance;
        else if(ConstInstance.useTNKOfferWall) adViewer2=TNKViewer.Instance;
    }

    /// <summary>
    /// Only adViewer is shown or hidden; adViewer2 is not touched here.
    /// </summary>
    public virtual void showAD(bool isShow) {
        if(adViewer!=null) {
            if(ConstInstance.useAdMob) {
                (adViewer as AdMobViewer).setupAds(isShow,81,ConstInstance.showAdMobDebug);
            }
            else if(ConstInstance.useAdwo) {
                (adViewer as AdwoViewer).setupAds(isShow,81,ConstInstance.showAdMobDebug);
            }
            else if(ConstInstance.useUmeng) {
                (adViewer as UmengViewer).setupAds(isShow,81,ConstInstance.showAdMobDebug);
            }
            else if(ConstInstance.usePaladinJinOfferBanner) {
                (adViewer as PaladinJinViewer).setupAds(isShow,81,ConstInstance.showAdMobDebug);
            }
        }
    }

    public virtual void showPauseMenu(bool isShow) {
        // With one argument, the game UI goes with the pause menu: hidden while the options page
        // (OnButtonOption) is up, shown again with the menu when it closes, as gameControl's pause shows it.
        showPauseMenu(isShow,isShow);
    }
    
    public virtual void showPauseMenu(bool isShow,bool showGameUI) {
        // After isQuit is set, every call is ignored.
        if(!isQuit) {
            isPause=isShow;
            NGUITools.SetActive(pausePanel,isShow);
            NGUITools.SetActive(gamePanel,showGameUI);
            showAD(isShow);
            
            if(isPause) {
                // Update skips the back check in this frame, so a back press in the same frame
                // does not close the menu just opened.
                pauseKeyFrame=Time.frameCount;
                
                if(ConstInstance.VELNENO_BaiDu_Channel)	UnionBillingAndroid.Instance.DKPlatformGamePause();

            }            
        }
    }

    public virtual void Update()
    {
        // In every other frame, back calls OnButtonResume2 whether or not the menu is showing.
        if(Time.frameCount!=pauseKeyFrame)	if(Utility.onBack_check()) OnButtonResume2();
    }
    
    public virtual void OnButtonPause(GameObject gameObject) {
        if (!isQuit)
		{
			ConstInstance.PlaySound((int)SoundIdx.Button);
			if(Debug.isDebugBuild) Debug.Log("GamePauseHandler OnButtonPause()");
			gameControl.showPauseMenu(true);
		}
    }

    public virtual void OnButtonResume(GameObject gameObject) {
        OnButtonResume2();
        ConstInstance.PlaySound((int)SoundIdx.Button);
        if(Debug.isDebugBuild) Debug.Log("GamePauseHandler OnButtonResume()");
    }
    
    public virtual void OnButtonResume2() {
        gameControl.showPauseMenu(false);
    }
    
    /// <summary>
    /// Hides the pause panel and opens the options page. Time scale is left as it was, so a paused
    /// game stays paused while options are up.
    /// </summary>
    public virtual void OnButtonOption(GameObject gameObject) {
        ConstInstance.PlaySound((int)SoundIdx.Button);
        if(Debug.isDebugBuild) Debug.Log("GamePauseHandler OnButtonOption()");
        showPauseMenu(false);
        optionHandler.setDisplayMode(OptionMode.GamePage);
        optionHandler.showPage(true);
    }

    public virtual void OnButtonExit(GameObject gameObject) {
        if(Debug.isDebugBuild) Debug.Log("GamePauseHandler OnButtonExit()");

        // setGameOver runs before the menu closes. isQuit is set last, so this close still hides
        // the panel and ads. After that, this handler's showPauseMenu and OnButtonPause do
        // nothing.
        gameControl.setGameOver(false,false);
        gameControl.showPauseMenu(false);
        isQuit=true;
        
        ConstInstance.PlaySound((int)SoundIdx.Back);
    }

    public virtual void Main() {
    }
}
