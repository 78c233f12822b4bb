/*
 * Runs the between-level equipment store: it lists ammo refills for equipped items, charges cash
 * for them, and saves equipment and player data before leaving. showGameStore fills the
 * GunShopSubInfo slots in order and hides any left unused. Update watches for the back key until a
 * button sets isPause. The player leaves to the result screen through handleBack, to the next or
 * same level through OnClickPlay, or to the IAPStore scene through OnClickFreeAmmo, and each of
 * these paths calls storeData first.
 */
using UnityEngine;

[System.Serializable]
public class GameStoreHandler : MonoBehaviour
{
	public GunShopSubInfo[] GameStoreScripts;
	
	public UIButton nextButton;
	public UILabel board_Cash;
	
	public UIButton freeAmmoButton;	
	public UIPanel storePanel;
	
	private PlayerInfo playerInfo;

	public GameControl gameControl;
	public GameResultHandler gameResultHandler;
	
	private int currentCash;
	
	private bool isPause;

	public GameStoreHandler()
	{
		// Three slots, one per equipment index that showGameStore loops over.
		GameStoreScripts = new GunShopSubInfo[3];
	}

	public void Awake()
	{
		// Cached once; showGameStore reads EquipmentIndex from this object.
		playerInfo = ConstInstance.getPlayerInfo();
	}
	public void Start ()
	{
		updateCash();
		// The free-ammo button appears only when the IAP store is enabled and the player's
		// freeBullet flag is false.
		if(ConstInstance.useIAPStore)
			freeAmmoButton.gameObject.SetActive(!ConstInstance.playerInfo.freeBullet);
		else
			freeAmmoButton.gameObject.SetActive(false);
	}
	
	public void showGameStore(bool isShow)
	{
		NGUITools.SetActive(storePanel.gameObject, isShow);
		
		if(isShow) {
			
			var currentIndex = 0;
			for(var i=0;i<3;++i) {
				// -1 marks an empty equipment slot, which gets no row.
				if(playerInfo.EquipmentIndex[i] != -1) {
					var subItemBaseCost = int.Parse(LevelData.ItemFullData[i][ConstInstance.getLevelDataEquipmentID(i)][LevelData.ITEM_SUBITEM_COST]);
					// Items whose sub-item cost is 0 are skipped, so the filled rows are packed
					// from index 0. For example, listing items 0 and 2 fills slots 0 and 1.
					if(subItemBaseCost!=0) {
						GameStoreScripts[currentIndex].setLayout(i, playerInfo.EquipmentIndex[i]);
						currentIndex++;
					}
				}
			}
			
			// Starts at the first unused slot and hides every remaining one, so rows from an
			// earlier showing don't stay visible.
			for(;currentIndex<GameStoreScripts.Length; ++currentIndex)
				GameStoreScripts[currentIndex].gameObject.SetActive(false);
		}
		
		if(isShow) {
			// Turns back-key handling on again after a button turned it off.
			isPause = false;
		}
	}
	
	public void handleBack()
	{
		storeData();
		
		gameResultHandler.showGameResult(true);
		showGameStore(false);
	}
	
	// Update is called once per frame
	public void Update ()
	{
		if(isPause) 
			return;
		
		if(Paladin.Util.Utility.onBack_check()) {
			handleBack();
		}
	}
	
	public void updateCash() {
		currentCash = ConstInstance.getPlayerCash();
		board_Cash.text = "" + currentCash;		
		// Red marks a zero cash balance.
		board_Cash.color = currentCash!=0?Color.white:Color.red;
	}
	
	public void storeData()
	{
		ConstInstance.storeData(StoreDataType.Equipments, true);
		ConstInstance.storeData(StoreDataType.PlayerInfo, true);
		ConstInstance.writeFile(true);
	}
	
	public void OnClickPlay(GameObject gameObject)
	{
		ConstInstance.PlaySound((int)SoundIdx.Button);
		if(Debug.isDebugBuild)
			Debug.Log("GameStoreHandler OnClickPlay");		
		isPause = true;
		gameResultHandler.showAD(false);		
		
		gameControl.reset();
		storeData();
		// The level index advances only when the result screen offered the next level; otherwise
		// the same level is played again.
		if(gameResultHandler.isShowNextLevel)
			ConstInstance.setLevelIndex(ConstInstance.getNextLevel());

		if(Debug.isDebugBuild)
			Debug.Log("GameStoreHandler mainIndex=" + ConstInstance.mainLevelSelectIndex + ",subIndex=" + ConstInstance.subLevelSelectIndex);
		
	    // A different scene loads with a fade, while the current scene is reloaded directly.
	    if(LevelResourceLoader.getLevelName() != Application.loadedLevelName)
		    ConstInstance.instance.levelLoadFade.FadeAndLoadLevel(LevelResourceLoader.getLevelName());
		else
			Application.LoadLevel(Application.loadedLevelName);
	}
	
	public void OnClikBack(GameObject gameObject)
	{
		ConstInstance.PlaySound((int)SoundIdx.Back);
		isPause = true;
		handleBack();
	}
	
	public void OnClickBuyAmmo(GameObject gameObject)
	{
		ConstInstance.PlaySound((int)SoundIdx.Button);
		if(Debug.isDebugBuild)
			Debug.Log("GameShopSubInfo OnClickBuyAmmo");
		
		// The clicked button's parent holds the GunShopSubInfo for that row.
		var gsinfo = gameObject.transform.parent.gameObject.GetComponent(typeof(GunShopSubInfo)) as GunShopSubInfo;
		if(ConstInstance.getPlayerCash() >= gsinfo.getAmmoCost()) {
			// The cost is passed as a negative amount, so setPlayerCash takes a change rather than
			// a new total.
			ConstInstance.setPlayerCash(-gsinfo.getAmmoCost());		
			gsinfo.doBuyAmmo();
			updateCash();
		}
	}
	
	public void OnClickFreeAmmo()
	{
		ConstInstance.PlaySound((int)SoundIdx.Button);
		if(Debug.isDebugBuild)
			Debug.Log("GameStoreHandler OnClickFreeAmmo");
		
		isPause = true;
		gameResultHandler.showAD(false);		
		
		gameControl.reset();
		storeData();
		
		// Picks the free-ammo item index from the enum that matches the store in use, for the
		// IAPStore scene to open on.
		ConstInstance.iapDefaultIdx = !ConstInstance.useVELNENO_IAP ? (int)IAPStoreItemIndex.FREE_AMMO : (int)IAPStoreItemIndex_VELNENO.FREE_AMMO;
		ConstInstance.instance.levelLoadFade.FadeAndLoadLevel("IAPStore", true);
	}
}
