/*
 * Runs the shop's detail panel for the selected item and its buy, equip, try, upgrade and ammo
 * actions. setLayout caches the item's tab, index and equipment id, then fills the price, stat
 * rows, skill or description row and two buttons from LevelData tables. The click handlers use
 * those cached fields. They write the item's status into column 1 of ConstInstance.StoreItemData,
 * spend cash or coin, and refresh the panel by calling setLayout again. When useVELNENO_IAP is
 * set, a shortfall starts an in-app purchase through IAPData, optionally after a confirm popup,
 * before the buy goes through. isPause, mirrored to GunShopMain.setPause, blocks new clicks until
 * every path of a buy clears it. Cash and coin labels are refreshed on enable, after spending, and
 * from offer-wall and rewarded-ad events subscribed in OnEnable.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.Advertisements;

[Serializable]
public class GunShopMainInfo : MonoBehaviour {

	public UILabel PropertyName;
	public UISprite TypeIcon;
	/// <summary>
	/// Stat rows by slot: setLayout fills slots from 0 for a layout's stats, slot 6 for a character
	/// skill and slot 7 for the flash bang description.
	/// </summary>
	public GunShopProperty[] properties = new GunShopProperty[8];
	/// <summary>
	/// Slot 0 is the buy, select or equip button and slot 1 the try or upgrade button.
	/// </summary>
	public UIButton[] buttons = new UIButton[2];
	public UILabel cashText;
	public UILabel coinText;

	int currentCash = 0;
	int currentCoin = 0;

	/// <summary>
	/// Both arrays are indexed by the integer value of AttributeSprite, so their order must follow
	/// that enum; the second gives each row's bar maximum.
	/// </summary>
	string[] attribute_sprite = new string[]{"property_damage", "property_accuracy", "property_firerate", "property_clip", "property_reload", "property_stable", "property_hp", "property_skill"};
	float[] attribute_max_value = new float[]{1000f, 100f, 200f, 120f, 100f, 100f, 500f, 1f};
	string[] descript_sprite = new string[]{"info_flashbang"};
	/// <summary>
	/// The # is replaced by the skill index plus one and the $ by the level plus one, so index "0"
	/// and level "2" give "shop_skill_1_3".
	/// </summary>
	string skill_icon = "shop_skill_#_$";
	string skill_info = "info_skill_#__$";

	/// <summary>
	/// Indexed by ButtonSprite values in setButtonSprite, so the order must match that enum.
	/// </summary>
	string[] button_sprite = new string[]{"shop button_buy", "shop button_try", "shop button_equip", "shop button_upgrade", "shop button_select"};

	/// <summary>
	/// Rows are indexed by the integer value of the layout in setLayout, so row order must follow
	/// GunShopLayout; the FLASHBANG branch does not read this table.
	/// </summary>
	AttributeSprite[][] layoutAttributes = new AttributeSprite[][] { 
		new AttributeSprite[]{ AttributeSprite.HP }, 
		new AttributeSprite[]{AttributeSprite.DAMAGE, AttributeSprite.ACCURACY, AttributeSprite.FIRERATE, AttributeSprite.CLIP, AttributeSprite.RELOAD, AttributeSprite.STABLE}, 
		new AttributeSprite[]{AttributeSprite.DAMAGE, AttributeSprite.FIRERATE, AttributeSprite.CLIP, AttributeSprite.RELOAD, AttributeSprite.STABLE},
		new AttributeSprite[]{AttributeSprite.DAMAGE, AttributeSprite.FIRERATE}
		};
		

	public GunShopLayout GunShopLayout = GunShopLayout.CHARACTER;

	/// <summary>
	/// Indexed by money type: 0 is cash and 1 is coin, matching the balance checks below.
	/// </summary>
	string[] moneyIconName = new string[] {"icon_cash_l", "icon_coin_l"};
	public UISprite moneyIcon;
	public UILabel moneyText;

	public GunShopItemHandler gunShopItemHandler;
	public GunShopSubInfo gunShopSubInfo;
	public GunShopMain gunShopMain;

	/// <summary>
	/// Set by a purchase in setItemStatus and consumed by doEquip, so save data is written only
	/// after a buy.
	/// </summary>
	bool hasBuy = false;

	/// <summary>
	/// True while a buy or IAP flow is running; each handler returns at once while it is set.
	/// </summary>
	bool isPause = false;

	public IAPConfirmHandler iapConfirm;
	/// <summary>
	/// Package chosen for the shortfall, shared between the click handler and the purchase
	/// coroutine.
	/// </summary>
	public int iapIdx = 0;

	/// <summary>
	/// Toggled by the confirm methods so only the popup camera takes input while the popup is open.
	/// </summary>
	public UICamera uiCamera_Main;
	public UICamera uiCamera_Tab;
	public UICamera uiCamera_PopUp;

	public UnityAdsHandler unityAdsHandler;
	public UIButton freeCoinButtion;

	/// <summary>
	/// Cached by setLayout and read by every click handler, so setLayout must run before any button
	/// is used.
	/// </summary>
	GunShopItem gunShopItem;
	int tabIndex;
	int itemIndex;
	int equitmentID;
	int itemStatus;
	int moneyType;

	public virtual void Awake () {
		// The free-coin button and the ad handler are enabled only when showUnityAds is set;
		// enableAds gets the remaining free-coin count.
		freeCoinButtion.gameObject.SetActive(ConstInstance.showUnityAds);
		
		if (ConstInstance.showUnityAds){
			unityAdsHandler.enabled = true;
			unityAdsHandler.init(ConstInstance.UnityAdsID);
			unityAdsHandler.enableAds(ConstInstance.getFreeCoinCount, new string[] { LevelData.getString(3), LevelData.getString(4) });
		}
	}

	public virtual void Start () {		
		updateCash();
		updateCoin();
	}

	/// <summary>
	/// Only a finished ad pays: it grants the handler's reward, saves, refreshes the coin label and
	/// uses up one free-coin view before ads are enabled again with the lower count.
	/// </summary>
	public virtual void onShowResultEvent(ShowResult result) {

		if (result == ShowResult.Finished) {

			ConstInstance.PlaySound((int)SoundIdx.Button);
			ConstInstance.updatePlayerCoin(unityAdsHandler.getRewardValue());
			ConstInstance.writeFile(true);

			updateCoin();

			ConstInstance.getFreeCoinCount --;
			unityAdsHandler.enableAds(ConstInstance.getFreeCoinCount, null);
		}
		

	}
	
	/// <summary>
	/// Each subscription here is paired with an unsubscribe in OnDisable under the same flag, so
	/// the flags must not change while this panel is enabled.
	/// </summary>
	public virtual void OnEnable () {
		if (ConstInstance.usePaladinJinOfferWall)	PaladinJinAndroidManager.getUpdateMoneyEvent += getUpdateMoneyEvent;
		if (ConstInstance.useYijifenOfferWall)		YijifenAndroidManager.getUpdateMoneyEvent += getUpdateMoneyEvent;
		if (ConstInstance.useTapJoy)				TapjoyAndroidManager.getUpdateMoneyEvent += getUpdateMoneyEvent;
		if (ConstInstance.useTNKOfferWall)			TNKAndroidManager.getUpdateMoneyEvent += getUpdateMoneyEvent;
		

		updateCash();
		updateCoin();

		if (ConstInstance.showUnityAds){
			UnityAdsHandler.onShowResultEvent += onShowResultEvent;
		}
	}

	public virtual void OnDisable () {

		if (ConstInstance.usePaladinJinOfferWall)	PaladinJinAndroidManager.getUpdateMoneyEvent -= getUpdateMoneyEvent;
		if (ConstInstance.useYijifenOfferWall)		YijifenAndroidManager.getUpdateMoneyEvent -= getUpdateMoneyEvent;
		if (ConstInstance.useTapJoy)				TapjoyAndroidManager.getUpdateMoneyEvent -= getUpdateMoneyEvent;
		if (ConstInstance.useTNKOfferWall)			TNKAndroidManager.getUpdateMoneyEvent -= getUpdateMoneyEvent;

		if (ConstInstance.showUnityAds){
			UnityAdsHandler.onShowResultEvent -= onShowResultEvent;
		}
	}

	/// <summary>
	/// Offer-wall rewards only ever refresh the cash label here.
	/// </summary>
	public virtual void getUpdateMoneyEvent(){
		updateCash();
	}


	/// <summary>
	/// Builds the whole panel from one item; the click handlers call it again after any status
	/// change so buttons and price follow the new status.
	/// </summary>
	public virtual void setLayout (GunShopItem _gunShopItem) {
		gunShopItem = _gunShopItem;
		tabIndex = gunShopItem.getItemType();
		itemIndex = gunShopItem.getItemIndex();
		equitmentID = gunShopItem.getEquitmentID();

		// The character tab always uses the CHARACTER layout; every other tab looks it up by tab
		// and equipment id.
		int layout = tabIndex == (int)GunShopTabType.CHARACTER ? (int)GunShopLayout.CHARACTER:LevelData.getGunShopLayout(tabIndex, equitmentID);
		itemStatus = gunShopItem.getItemStatus();

		moneyType = gunShopItem.getMoneyIconType();
		// Status 0 is the only status that shows a price.
		moneyIcon.gameObject.SetActive(itemStatus == 0);
		moneyIcon.spriteName = moneyIconName[moneyType];
		moneyText.gameObject.SetActive(itemStatus == 0);
		moneyText.text = gunShopItem.moneyText.text;

        // The price comes from the item's own label and is parsed as an integer, so that label
        // must hold plain digits.
        bool isMoneyEnough = false;
		if (itemStatus == 0){
			isMoneyEnough = false;

			if (moneyType == 0)
				isMoneyEnough = ConstInstance.getPlayerCash() >= int.Parse(moneyText.text);
			else
				isMoneyEnough = ConstInstance.getPlayerCoin() >= int.Parse(moneyText.text);

			// Example: cash 300 and price 500 turn the price red; with useVELNENO_IAP the button
			// still stays enabled, because OnClickButton1 can buy the 200 shortfall.
			moneyText.color = isMoneyEnough ? Color.white : Color.red;

			if (ConstInstance.useVELNENO_IAP) isMoneyEnough = true;
		}


		setPropertyName(tabIndex, equitmentID);

		switch(layout){
		case (int)GunShopLayout.CHARACTER: //hp and skill
			for (int i = 0; i < properties.Length; i++){
				// Rows past the layout's attribute count are hidden, so a shorter layout never
				// shows stale values.
				properties[i].gameObject.SetActive(i < layoutAttributes[layout].Length);
				if (i < layoutAttributes[layout].Length)
					setAttributeValue(i, layoutAttributes[layout][i], false);
			}

			string skillIndex = LevelData.ItemFullData[tabIndex][equitmentID][LevelData.CHARACTER_SKILL_TYPE];
			string skillLevel = LevelData.ItemFullData[tabIndex][equitmentID][LevelData.CHARACTER_SKILL_LEVEL];

			// A skill type of "-1" hides the skill row.
			properties[6].gameObject.SetActive(skillIndex != "-1");
			if (skillIndex != "-1")
				properties[6].setSkillValue(getSkillIconName(skillIndex, skillLevel), getSkillInfoName(skillIndex, skillLevel));

			// Button 0 is hidden at status 2 and is disabled only for an unowned item the player
			// cannot afford.
			buttons[0].gameObject.SetActive(itemStatus != 2);
			setButtonSprite(0, itemStatus == 0 ? (int)ButtonSprite.BUY : (int)ButtonSprite.SELECT);
			buttons[0].isEnabled = (itemStatus == 0 && isMoneyEnough) || (itemStatus != 0);
			buttons[1].gameObject.SetActive(false);
			break;
		// Weapon layouts pass true so each stat also shows its upgraded value, and they show
		// button 1 as try when unowned or upgrade when owned.
		case (int)GunShopLayout.NORMAL_WEAPON://equitment, secondary, melee
			for (int i = 0; i < properties.Length; i++){
				properties[i].gameObject.SetActive(i < layoutAttributes[layout].Length);
				if (i < layoutAttributes[layout].Length)
					setAttributeValue(i, layoutAttributes[layout][i], true);
			}

			buttons[0].gameObject.SetActive(itemStatus != 2);
			setButtonSprite(0, itemStatus == 0 ? (int)ButtonSprite.BUY : (int)ButtonSprite.EQUIP);
			buttons[0].isEnabled = (itemStatus == 0 && isMoneyEnough) || (itemStatus != 0);
			buttons[1].gameObject.SetActive(true);
			setButtonSprite(1, itemStatus == 0 ? (int)ButtonSprite.TRY : (int)ButtonSprite.UPGRADE);
			break;
		case (int)GunShopLayout.M32: // main weapon
			for (int i = 0; i < properties.Length; i++){
				properties[i].gameObject.SetActive(i < layoutAttributes[layout].Length);
				if (i < layoutAttributes[layout].Length)
					setAttributeValue(i, layoutAttributes[layout][i], true);
			}

			buttons[0].gameObject.SetActive(itemStatus != 2);
			setButtonSprite(0, itemStatus == 0 ? (int)ButtonSprite.BUY : (int)ButtonSprite.EQUIP);
			buttons[0].isEnabled = (itemStatus == 0 && isMoneyEnough) || (itemStatus != 0);
			buttons[1].gameObject.SetActive(true);
			setButtonSprite(1, itemStatus == 0 ? (int)ButtonSprite.TRY : (int)ButtonSprite.UPGRADE);
			break;
		case (int)GunShopLayout.GRENADE: // special weapon
			for (int i = 0; i < properties.Length; i++){
				properties[i].gameObject.SetActive(i < layoutAttributes[layout].Length);
				if (i < layoutAttributes[layout].Length)
					setAttributeValue(i, layoutAttributes[layout][i], false);
			}

			buttons[0].gameObject.SetActive(itemStatus != 2);
			setButtonSprite(0, itemStatus == 0 ? (int)ButtonSprite.BUY : (int)ButtonSprite.EQUIP);
			buttons[0].isEnabled = (itemStatus == 0 && isMoneyEnough) || (itemStatus != 0);
			buttons[1].gameObject.SetActive(false);
			break;
		case (int)GunShopLayout.FLASHBANG: // flash bang
			for (int i = 0; i < properties.Length; i++){
				// The flash bang shows only its description row in slot 7.
				properties[i].gameObject.SetActive(i == 7);
				if (i == 7)
					properties[i].setDescription(descript_sprite[0]);
			}

			buttons[0].gameObject.SetActive(itemStatus != 2);
			setButtonSprite(0, itemStatus == 0 ? (int)ButtonSprite.BUY : (int)ButtonSprite.EQUIP);
			buttons[0].isEnabled = (itemStatus == 0 && isMoneyEnough) || (itemStatus != 0);
			buttons[1].gameObject.SetActive(false);
			break;
		}

		// The sub-info panel appears only when the stored status is not 0.
		if (ConstInstance.StoreItemData[tabIndex][itemIndex][1] != 0){
			gunShopSubInfo.gameObject.SetActive(true);
			gunShopSubInfo.setLayout (gunShopItem);
		}else
			gunShopSubInfo.gameObject.SetActive(false);
	}

	public virtual void setPropertyName (int typeIndex, int _equitmentID) {
	
		PropertyName.text = LevelData.ItemFullData[typeIndex][_equitmentID][LevelData.ITEM_ITEM_NAME];
		// The character tab uses the fixed id 21, so 21 / 3 picks WeaponTypeString[7]; integer
		// division lets each group of three ids share one icon.
		int storemastarid = typeIndex == (int)GunShopTabType.CHARACTER ? 21 : LevelData.Weapon_ID_TO_Archievement_Master_ID[typeIndex][_equitmentID];
		TypeIcon.spriteName = LevelData.WeaponTypeString[ storemastarid / 3];
	}

	/// <summary>
	/// Reads the base value from the item's column. With usePlus it also reads the column offset by
	/// the stored upgrade level, so a damage level of 2 reads ATTRIBUTE_DAMAGE1+2. Accuracy and HP
	/// use a fixed "0.1" instead. Only the seven types in the switch can be passed, because any
	/// other type leaves the value null for float.Parse.
	/// </summary>
	public virtual void setAttributeValue (int index, AttributeSprite attributeType, bool usePlus) {
		string attributeValue = null;
		string attributePlusValue = "0";

		switch (attributeType){
		case AttributeSprite.DAMAGE:
			attributeValue = LevelData.ItemFullData[tabIndex][equitmentID][LevelData.ATTRIBUTE_DAMAGE1];
			if (usePlus)
				attributePlusValue = LevelData.ItemFullData[tabIndex][equitmentID][LevelData.ATTRIBUTE_DAMAGE1+ConstInstance.getStoreItemDataDamage(tabIndex, itemIndex)];
			break;
		case AttributeSprite.ACCURACY:
			attributeValue = LevelData.ItemFullData[tabIndex][equitmentID][LevelData.ATTRIBUTE_ACCURACY];
			if (usePlus)
				attributePlusValue = "0.1";
			break;
		case AttributeSprite.FIRERATE:
			attributeValue = LevelData.ItemFullData[tabIndex][equitmentID][LevelData.ATTRIBUTE_FIRERATE1];
			if (usePlus)
				attributePlusValue = LevelData.ItemFullData[tabIndex][equitmentID][LevelData.ATTRIBUTE_FIRERATE1+ConstInstance.getStoreItemDataLoad(tabIndex, itemIndex)];
			break;
		case AttributeSprite.CLIP:
			attributeValue = LevelData.ItemFullData[tabIndex][equitmentID][LevelData.ATTRIBUTE_CLIP1];
			if (usePlus)
				attributePlusValue = LevelData.ItemFullData[tabIndex][equitmentID][LevelData.ATTRIBUTE_CLIP1+ConstInstance.getStoreItemDataMagazineCount(tabIndex, itemIndex)];
			break;
		case AttributeSprite.RELOAD:
			attributeValue = LevelData.ItemFullData[tabIndex][equitmentID][LevelData.ATTRIBUTE_RELOAD1];
			if (usePlus)
				attributePlusValue = LevelData.ItemFullData[tabIndex][equitmentID][LevelData.ATTRIBUTE_RELOAD1+ConstInstance.getStoreItemDataReload(tabIndex, itemIndex)];
			break;
		case AttributeSprite.STABLE:
			attributeValue = LevelData.ItemFullData[tabIndex][equitmentID][LevelData.ATTRIBUTE_STABLE1];
			if (usePlus)
				attributePlusValue = LevelData.ItemFullData[tabIndex][equitmentID][LevelData.ATTRIBUTE_STABLE1+ConstInstance.getStoreItemDataRecoil(tabIndex, itemIndex)];
			break;
		case AttributeSprite.HP:
			attributeValue = LevelData.ItemFullData[tabIndex][equitmentID][LevelData.CHARACTER_HP];
			if (usePlus)
				attributePlusValue = "0.1";
			break;
		}

		// The maximum is set before the value so the row scales against it.
		properties[index].value_Max = attribute_max_value[(int)attributeType];
		properties[index].setAttributeValue(attribute_sprite[ (int)attributeType ], float.Parse(attributeValue), float.Parse(attributePlusValue));
	}

	public virtual string getSkillIconName (string index, string level) {
		string skillname = skill_icon.Replace("#", string.Empty + (int.Parse(index)+1));
		skillname = skillname.Replace("$", string.Empty + (int.Parse(level)+1));

		return skillname;
	}

	/// <summary>
	/// Same substitution as the icon name; index "0" and level "2" give "info_skill_1__3".
	/// </summary>
	public virtual string getSkillInfoName (string index, string level) {
		string skillname = skill_info.Replace("#", string.Empty + (int.Parse(index)+1));
		skillname = skillname.Replace("$", string.Empty + (int.Parse(level)+1));

		return skillname;
	}

	public virtual void setButtonSprite (int index, int spriteIndex) {
		buttons[index].normalSprite = button_sprite[spriteIndex];
	}
	/// <summary>
	/// Sets isPause first. An unowned item is bought, possibly through an IAP; an owned one is
	/// equipped through setItemStatus(2). The panel then refreshes and the character plays its
	/// victory animation.
	/// </summary>
	public virtual void OnClickButton1 (GameObject gameObject) {
		if (isPause)
			return;

		isPause = true;
		if (gunShopMain)
			gunShopMain.setPause(isPause);

		if (itemStatus == 0){
			ConstInstance.PlaySound((int)SoundIdx.Buy);
			if (Debug.isDebugBuild) Debug.Log("GameShopMainInfo OnClickButton Buy");

			if (ConstInstance.useVELNENO_IAP){
				// Shortfall from price minus balance; price 500 with cash 300 gives 200, and
				// IAPData picks the package for 200.
				int needMoney = int.Parse(moneyText.text) - (moneyType == 0 ? ConstInstance.getPlayerCash() : ConstInstance.getPlayerCoin());
				if (Debug.isDebugBuild) Debug.Log("OnClickUpgrade needMoney: "+needMoney);
				if (needMoney > 0){
					iapIdx =  moneyType == 0 ? IAPData.instance.getNeedCashIndex(needMoney) : IAPData.instance.getNeedCoinIndex(needMoney);

					// With showIAPCost, isPause stays set and onIAPConfirmResult continues the
					// flow once the popup answers.
					if (ConstInstance.showIAPCost){
						showIAPConfirm(true);
						iapConfirm.showPage(true, moneyType, iapIdx);
						return;
					}else
						StartCoroutine(
							doIAPPurchase()
						);
					// doIAPPurchase clears isPause once the purchase answers.
					return;
				}else{
					// The balance already covers the price, so the buy happens with no IAP.
					updatePurchase();
					return;
				}
			}else{
				updatePurchase();
				return;
			}
			

		}else if (itemStatus == 1){
			ConstInstance.PlaySound(4);
			if (Debug.isDebugBuild) Debug.Log("GameShopMainInfo OnClickButton EQUIP(SELECT)");
			// Status 1 is equipped by moving it to status 2.
			setItemStatus(2);
		}

		gunShopItemHandler.setItemProperty(tabIndex, itemIndex, true);
		setLayout(gunShopItem);

		if (gunShopItemHandler.characterCtlScript)
			StartCoroutine(gunShopItemHandler.characterCtlScript.setAnimatoriVictory ());

		isPause = false;
		if (gunShopMain)
			gunShopMain.setPause(isPause);

	}

	/// <summary>
	/// Main and tab cameras are turned off while the popup is open. The callback is attached only
	/// then and cleared on close, so the popup's answer reaches this handler only once.
	/// </summary>
	public virtual void showIAPConfirm(bool isShow) {
		uiCamera_Tab.enabled = !isShow;
		uiCamera_Main.enabled = !isShow;
		uiCamera_PopUp.enabled = isShow;

		if (isShow){
			iapConfirm.onIAPConfirmResult = onIAPConfirmResult;
		}else{
			iapConfirm.onIAPConfirmResult = null;
		}
	}

	/// <summary>
	/// Closes the popup before acting; a decline releases the pause with no purchase.
	/// </summary>
	public virtual void onIAPConfirmResult(bool clickBuy) {
		showIAPConfirm(false);

		if (clickBuy)
			StartCoroutine(
				doIAPPurchase()
			);
		else{
			isPause = false;
			if (gunShopMain)
				gunShopMain.setPause(isPause);
		}
	}

	/// <summary>
	/// Waits for IAPData's purchase; on success PurchaseWork credits the package. The balance is
	/// then checked again: if it still falls short, only the labels refresh and the pause is
	/// released.
	/// </summary>
	public virtual IEnumerator doIAPPurchase () {
		yield return StartCoroutine (IAPData.instance.doItemPurchase (iapIdx));

		if (Debug.isDebugBuild) Debug.Log("UpgradeInfo OnClickUpgrade, isPurchaseSucceeded: "+IAPData.instance.isPurchaseSucceeded());
		
		if (IAPData.instance.isPurchaseSucceeded())
			IAPData.instance.PurchaseWork(iapIdx);
		else {
			isPause = false;
			if (gunShopMain)
				gunShopMain.setPause(isPause);
			yield break;
		}

		if ((moneyType == 0 ? ConstInstance.getPlayerCash() : ConstInstance.getPlayerCoin()) < int.Parse(moneyText.text)){
			updateCash();
			updateCoin();
			isPause = false;
			if (gunShopMain)
				gunShopMain.setPause(isPause);
			yield break;
		}
		
		updatePurchase();
	}

	/// <summary>
	/// Spends and equips through setItemStatus(1), then refreshes the list cell and the panel
	/// before releasing the pause.
	/// </summary>
	public virtual void updatePurchase () {
		setItemStatus(1);

		gunShopItemHandler.setItemProperty(tabIndex, itemIndex, true);
		setLayout(gunShopItem);
		
		if (gunShopItemHandler.characterCtlScript)
			StartCoroutine(gunShopItemHandler.characterCtlScript.setAnimatoriVictory ());
		
		isPause = false;
		if (gunShopMain)
			gunShopMain.setPause(isPause);
	}

	public virtual void updateMainLayout () {
		setLayout(gunShopItem);
	}

	/// <summary>
	/// Column 1 of StoreItemData holds the item's status. A purchase deducts the parsed price and,
	/// on tabs 0 and 1, writes the item's bonus into column 2. It then overwrites the status with 2
	/// and equips, so status 1 never survives a buy. The result is always true.
	/// </summary>
	public virtual bool setItemStatus (int status) {

		ConstInstance.StoreItemData[tabIndex][itemIndex][1] = status;

		if (status == 1) {
			hasBuy = true;
			// A purchase counts for the mission of its tab: a primary or secondary weapon, or a mercenary.
			if (tabIndex != (int)GunShopTabType.EQUIPMENT) ConstInstance.missionEventAct[tabIndex == 0 ? MissionData.MISSION_EVENT_BUY_WEAPON_B : tabIndex == 1 ? MissionData.MISSION_EVENT_BUY_WEAPON_S : MissionData.MISSION_EVENT_BUY_MERCENARY]++;
			if (moneyType == 0){
				ConstInstance.updatePlayerCash(-int.Parse(moneyText.text));
				updateCash();
			}else{
				ConstInstance.updatePlayerCoin(-int.Parse(moneyText.text));
				updateCoin();
			}

			if (tabIndex < 2) 
				ConstInstance.StoreItemData[tabIndex][itemIndex][2] = int.Parse(LevelData.ItemFullData[tabIndex][equitmentID][LevelData.ITEM_SUBITEM_BONUS]);

			ConstInstance.StoreItemData[tabIndex][itemIndex][1] = 2;
			doEquip();
		}else if (status == 2){
			doEquip();
		}

		return true;
	}

	public virtual void doEquip () {
		// An index of -1 means nothing is equipped on this tab, so there is no previous item to
		// demote.
		int preItemIndex = ConstInstance.playerInfo.EquipmentIndex[tabIndex];
		if (Debug.isDebugBuild) Debug.Log("doEquip() preEquip Index ="+preItemIndex);
		if (preItemIndex != -1){
			ConstInstance.StoreItemData[tabIndex][preItemIndex][1] = 1;
			gunShopItemHandler.setItemProperty(tabIndex, preItemIndex, true);
		}
			ConstInstance.playerInfo.EquipmentIndex[tabIndex] = itemIndex;
			
			// On tabs 0 and 1, useSecondaryWeapon follows the tab that was just equipped.
			if (tabIndex < 2) 
				ConstInstance.useSecondaryWeapon = tabIndex == 1;
		
		// Sweeps the tab so only the equipped index holds status 2; any other item at 2 is logged,
		// demoted to 1 and its cell refreshed.
		for (int i = 0; i < ConstInstance.StoreItemData[tabIndex].Length; i ++)
		if (ConstInstance.playerInfo.EquipmentIndex[tabIndex] != i && ConstInstance.StoreItemData[tabIndex][i][1] == 2){
			Debug.LogError("doEquip() MultiEquip Index ="+i);
			ConstInstance.StoreItemData[tabIndex][i][1] = 1;
			gunShopItemHandler.setItemProperty(tabIndex, i, true);
		}
		
		
		
		// Saves to file only after a purchase; a plain equip changes StoreItemData and
		// EquipmentIndex without writing here.
		if (hasBuy){
			hasBuy = false;
			ConstInstance.storeData(StoreDataType.Equipments,  true);
			ConstInstance.storeData(StoreDataType.PlayerInfo,  true);
			
			ConstInstance.storeData(StoreDataType.GunRemind,  true);
			ConstInstance.writeFile(true);
		}

	}

	/// <summary>
	/// Does not set isPause. An unowned item opens the trial level; an owned one opens the upgrade
	/// page.
	/// </summary>
	public virtual void OnClickButton2 (GameObject gameObject) {
		if (isPause)
			return;
		ConstInstance.PlaySound((int)SoundIdx.Button);

		if (itemStatus == 0){
			if (Debug.isDebugBuild) Debug.Log("GameShopMainInfo OnClickButton TRY");
			
			// The tab and current item indices are stored in ConstInstance before the level load.
			ConstInstance.GunShopTryTabIndex = gunShopItemHandler.getTabIndex();
			int[] currentIndex = gunShopItemHandler.getCurrentItemIndex();
			ConstInstance.GunShopTryItemIndex[0] = currentIndex[0]; ConstInstance.GunShopTryItemIndex[1] = currentIndex[1];
			// The tried gun comes with the ammo a bought one has.
			if (tabIndex < 2)
				ConstInstance.StoreItemData[tabIndex][itemIndex][2] = int.Parse(LevelData.ItemFullData[tabIndex][equitmentID][LevelData.ITEM_SUBITEM_BONUS]);

			ConstInstance.openTrainingfromStore = true;
			ConstInstance.setLevelIndex(Vector2.zero);
			// Sets openTrainingfromStore and level index (0,0), then loads level (0,0) through a
			// fade.
			ConstInstance.instance.levelLoadFade.FadeAndLoadLevel(LevelResourceLoader.getLevelName(0, 0));
		}else{
			if (Debug.isDebugBuild) Debug.Log("GameShopMainInfo OnClickButton UPGRADE - itemStatus :"+itemStatus);
			gunShopMain.openWeaponPage(tabIndex, itemIndex, equitmentID);
		}
	}

	/// <summary>
	/// Ammo is always paid in cash. Like OnClickButton1, isPause stays set until the popup, the
	/// coroutine or updatePurchaseAmmo clears it.
	/// </summary>
	public virtual void OnClickBuyAmmo (GameObject gameObject) {
		if (isPause)
			return;
		
		isPause = true;
		if (gunShopMain)
			gunShopMain.setPause(isPause);
		
		ConstInstance.PlaySound((int)SoundIdx.BuyBullet);
		if (Debug.isDebugBuild) Debug.Log("GameShopSubInfo OnClickBuyAmmo");

		if (ConstInstance.useVELNENO_IAP){
			int needMoney = gunShopSubInfo.getAmmoCost() - ConstInstance.getPlayerCash();
			if (Debug.isDebugBuild) Debug.Log("OnClickBuyAmmo needMoney: "+needMoney);


			if (needMoney > 0){
				iapIdx = IAPData.instance.getNeedCashIndex(needMoney);
				if (ConstInstance.showIAPCost){
					showIAPConfirmAmmo(true);
					iapConfirm.showPage(true, 0, iapIdx);
				}else
					StartCoroutine(
						doIAPPurchaseAmmo()
					);
			}else
				updatePurchaseAmmo();
		}else
			updatePurchaseAmmo();
	}

	public virtual void showIAPConfirmAmmo(bool isShow) {
		uiCamera_Tab.enabled = !isShow;
		uiCamera_Main.enabled = !isShow;
		uiCamera_PopUp.enabled = isShow;
		
		if (isShow){
			// Routes the popup's answer to the ammo flow instead of the item flow.
			iapConfirm.onIAPConfirmResult = onIAPConfirmResultAmmo;
		}else{
			iapConfirm.onIAPConfirmResult = null;
		}
	}
	
	public virtual void onIAPConfirmResultAmmo(bool clickBuy) {
		showIAPConfirmAmmo(false);
		
		if (clickBuy)
			StartCoroutine(
				doIAPPurchaseAmmo()
			);
		else{
			isPause = false;
			if (gunShopMain)
				gunShopMain.setPause(isPause);
		}
	}

	/// <summary>
	/// Mirrors doIAPPurchase: cash is checked again after PurchaseWork, and if still short only the
	/// cash label refreshes.
	/// </summary>
	public virtual IEnumerator doIAPPurchaseAmmo () {
		yield return StartCoroutine (IAPData.instance.doItemPurchase(iapIdx));
		
		if (Debug.isDebugBuild) Debug.Log("UpgradeInfo OnClickBuyAmmo, isPurchaseSucceeded: "+IAPData.instance.isPurchaseSucceeded());
		
		if (IAPData.instance.isPurchaseSucceeded())
			IAPData.instance.PurchaseWork(iapIdx);
		else {
			isPause = false;
			if (gunShopMain)
				gunShopMain.setPause(isPause);
			yield break;
		}
		
		if (ConstInstance.getPlayerCash() < gunShopSubInfo.getAmmoCost()){
			updateCash();
			isPause = false;
			if (gunShopMain)
				gunShopMain.setPause(isPause);
			yield break;
		}
		
		updatePurchaseAmmo();
	}
	
	/// <summary>
	/// Checks cash again before charging; when it falls short nothing is bought, but the pause is
	/// still released.
	/// </summary>
	public virtual void updatePurchaseAmmo () {
		
		if ( ConstInstance.getPlayerCash() >= gunShopSubInfo.getAmmoCost()) {
			ConstInstance.PlaySound((int)SoundIdx.BuyBullet);
			ConstInstance.setPlayerCash(-gunShopSubInfo.getAmmoCost());
			gunShopSubInfo.doBuyAmmo();

			updateCash();
		}
		isPause = false;
		if (gunShopMain)
			gunShopMain.setPause(isPause);
	}

	/// <summary>
	/// Only refreshes the cash label from ConstInstance.
	/// </summary>
	public virtual void OnClickAddCash (GameObject gameObject) {
		if (isPause)
			return;
		
		ConstInstance.PlaySound((int)SoundIdx.Button);
		if (Debug.isDebugBuild) Debug.Log("GameShopMainInfo OnClickAddCash");
		updateCash();
	}

	public virtual void updateCash () {
		// The previous amount is parsed from the label, so the label must start with integer text.
		// Only a change refreshes new-gun reminders and the list's money status, and a zero
		// balance shows in red.
		int preCash = int.Parse(cashText.text);

		currentCash = ConstInstance.getPlayerCash();
		cashText.text = string.Empty+currentCash;
		cashText.color = currentCash != 0 ? Color.white : Color.red;
		
		if (preCash != currentCash ){
			ConstInstance.setAllNewGunRemindData();
			gunShopItemHandler.updateMoneyStatus();
		}
	}

	public virtual void OnClickAddCoin (GameObject gameObject) {
		if (isPause)
			return;
		
		ConstInstance.PlaySound((int)SoundIdx.Button);
		if (Debug.isDebugBuild) Debug.Log("GameShopMainInfo OnClickAddCoin");
		updateCoin();
	}

	/// <summary>
	/// Same as updateCash, but for coin.
	/// </summary>
	public virtual void updateCoin () {
		int preCoin = int.Parse(coinText.text);

		currentCoin = ConstInstance.getPlayerCoin();
		coinText.text = string.Empty+currentCoin;
		coinText.color = currentCoin != 0 ? Color.white : Color.red;
		
		if (preCoin != currentCoin ){
			ConstInstance.setAllNewGunRemindData();
			gunShopItemHandler.updateMoneyStatus();
		}

	}	

	/// <summary>
	/// Opens the upgrade page for the item cached by the last setLayout.
	/// </summary>
	public virtual void openUpgradePage () {
		gunShopMain.openWeaponPage(tabIndex, itemIndex, equitmentID);
	}
}
