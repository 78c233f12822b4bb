/*
 * Drives a weapon upgrade panel: a tab choice from OnClickItem goes through setLayout, which reads
 * the item's stat and cost columns from LevelData and the owned level from ConstInstance, fills
 * one UpgradeProperty row and enables or disables the upgrade button. OnClickUpgrade then either
 * charges cash or coin directly through updatePurchase or, in coin mode with too few coins, goes
 * through an IAP confirm popup and doIAPPurchase before buying. The isPause flag and
 * gunShopMain.setPause lock the shop for the whole purchase, and every exit path releases both.
 * Balances are shown in two labels and saved when the panel is disabled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
#pragma warning disable 109

[Serializable]
public class UpgradeInfo : MonoBehaviour
{
	public UILabel PropertyName;
	/// <summary>
	/// Two display rows; the int value of a layoutType entry picks which one shows the selected
	/// tab.
	/// </summary>
	public UpgradeProperty[] properties = new UpgradeProperty[2];
	public UISprite moneyIcon;
	public UILabel moneyText;
	public GameObject maxLevelText;
	public UIButton upgradeButton;
	public UpgradeTabHandler upgradeTabHandler;
	public WeaponCtl weaponCtlScript;
	public GunShopMain gunShopMain;
	public UILabel cashText;
	public UILabel coinText;
	private int currentCash;
	private int currentCoin;
	/// <summary>
	/// Indexed by (int)upgrateType, like attribute_max_value and attribute_sprite, so entry i of
	/// all three describes the tab whose enum value is i; the first five tabs use a bar row, the
	/// last two a text row.
	/// </summary>
	private UpgradePropertyType[] layoutType = new UpgradePropertyType[]
	{
		UpgradePropertyType.Attribute,
		UpgradePropertyType.Attribute,
		UpgradePropertyType.Attribute,
		UpgradePropertyType.Attribute,
		UpgradePropertyType.Attribute,
		UpgradePropertyType.Text,
		UpgradePropertyType.Text
	};
	/// <summary>
	/// Upper end of each tab's progress bar; stats at or above it draw a full bar.
	/// </summary>
	private float[] attribute_max_value = new float[]
	{
		1000f,
		120f,
		100f,
		100f,
		200f,
		1f,
		1f
	};
	/// <summary>
	/// Sprite used as the row's label; for the two Text rows it is the row's whole content.
	/// </summary>
	private string[] attribute_sprite = new string[]
	{
		"property_damage",
		"property_clip",
		"property_stable",
		"property_reload",
		"property_firerate",
		"upgrade_font_scope",
		"upgrade_font_grenade"
	};
	/// <summary>
	/// Tab currently shown; OnClickUpgrade and updatePurchase act on it, so it must match what
	/// setLayout last displayed.
	/// </summary>
	private GunUpgradeTabType upgrateType = GunUpgradeTabType.DAMAGE;
	/// <summary>
	/// Owned level read by the last setAttributeValue call; updatePurchase writes this plus one for
	/// the damage, reload and load tabs.
	/// </summary>
	private int upgrade_level;
	/// <summary>
	/// Guard against re-entry: true from an upgrade click until the purchase finishes, is declined
	/// or fails.
	/// </summary>
	private bool isPause;
	public IAPConfirmHandler iapConfirm;
	/// <summary>
	/// Coin pack chosen for the current shortfall, shared by OnClickUpgrade, the confirm popup and
	/// doIAPPurchase.
	/// </summary>
	public int iapIdx;
	public UICamera uiCamera_Main;
	public UICamera uiCamera_PopUp;
	/// <summary>
	/// Set by SetWenponData; tabIndex and equitmentID address LevelData.ItemFullData, while
	/// tabIndex and itemIndex address the saved store data.
	/// </summary>
	private int tabIndex;
	private int itemIndex;
	private int equitmentID;

	public virtual void Start()
	{
		updateCash();
		updateCoin();
	}

	/// <summary>
	/// Subscribes the balance refresh to each offer-wall manager switched on in ConstInstance;
	/// OnDisable removes the same set, so those switches must not change while the panel is active.
	/// </summary>
	public virtual void OnEnable()
	{
		if (ConstInstance.usePaladinJinOfferWall)
		{
			PaladinJinAndroidManager.getUpdateMoneyEvent += getUpdateMoneyEvent;
		}
		if (ConstInstance.useYijifenOfferWall)
		{
			YijifenAndroidManager.getUpdateMoneyEvent += getUpdateMoneyEvent;
		}
		if (ConstInstance.useTapJoy)
		{
			TapjoyAndroidManager.getUpdateMoneyEvent += getUpdateMoneyEvent;
		}
		if (ConstInstance.useTNKOfferWall)
		{
			TNKAndroidManager.getUpdateMoneyEvent += getUpdateMoneyEvent;
		}
		// Refreshes both labels, since balances may have changed while the panel was hidden.
		updateCash();
		updateCoin();
	}

	public virtual void OnDisable()
	{
		if (ConstInstance.usePaladinJinOfferWall)
		{
			PaladinJinAndroidManager.getUpdateMoneyEvent -= getUpdateMoneyEvent;
		}
		if (ConstInstance.useYijifenOfferWall)
		{
			YijifenAndroidManager.getUpdateMoneyEvent -= getUpdateMoneyEvent;
		}
		if (ConstInstance.useTapJoy)
		{
			TapjoyAndroidManager.getUpdateMoneyEvent -= getUpdateMoneyEvent;
		}
		if (ConstInstance.useTNKOfferWall)
		{
			TNKAndroidManager.getUpdateMoneyEvent -= getUpdateMoneyEvent;
		}
		// Saves player info and equipment before writing the file, so upgrades bought while the
		// panel was open persist once it closes.
		ConstInstance.storeData(StoreDataType.PlayerInfo, true);
		ConstInstance.storeData(StoreDataType.Equipments, true);
		ConstInstance.writeFile();
	}

	/// <summary>
	/// Offer-wall callback; it refreshes only the cash label.
	/// </summary>
	public virtual void getUpdateMoneyEvent()
	{
		updateCash();
	}

	/// <summary>
	/// Stores the indices every later lookup uses, so it must run before any tab is laid out;
	/// setTabs gets true here and false after a purchase.
	/// </summary>
	public virtual void SetWenponData(int _tabIndex, int _itemIndex, int _equitmentID)
	{
		tabIndex = _tabIndex;
		itemIndex = _itemIndex;
		equitmentID = _equitmentID;
		upgradeTabHandler.setTabs(tabIndex, itemIndex, equitmentID, true);
	}

	/// <summary>
	/// Switches the panel to one tab. Both rows are hidden first and setAttributeValue re-shows
	/// only this tab's row, writing the price into moneyText on the way.
	/// </summary>
	public virtual void setLayout(GunUpgradeTabType attributeType)
	{
		upgrateType = attributeType;
		setPropertyName();
		NGUITools.SetActive(properties[0].gameObject, false);
		NGUITools.SetActive(properties[1].gameObject, false);
		// Reset on every tab change; setAttributeValue may replace it with the equip or remove
		// sprite for an owned scope.
		upgradeButton.normalSprite = "shop button_upgrade";
		bool flag = setAttributeValue();
		bool flag2 = default(bool);
		// A true flag means maxed or already owned: the price is hidden, and only the scope keeps
		// the button enabled so it can be equipped or removed.
		if (flag)
		{
			NGUITools.SetActive(moneyText.transform.parent.gameObject, false);
			if (upgrateType == GunUpgradeTabType.SCOPE)
			{
				NGUITools.SetActive(maxLevelText, false);
				upgradeButton.isEnabled = true;
			}
			else
			{
				NGUITools.SetActive(maxLevelText, true);
				upgradeButton.isEnabled = false;
			}
		}
		else
		{
			NGUITools.SetActive(maxLevelText, false);
			NGUITools.SetActive(moneyText.transform.parent.gameObject, true);
			// Compares the active currency's balance with the price just written to moneyText;
			// e.g. cash 300 against a price of 450 turns the price red.
			if (ConstInstance.useVELNENO_IAP)
			{
				flag2 = ConstInstance.getPlayerCoin() >= UnityBuiltins.parseInt(moneyText.text);
			}
			else
			{
				flag2 = ConstInstance.getPlayerCash() >= UnityBuiltins.parseInt(moneyText.text);
			}
			moneyIcon.spriteName = ((!ConstInstance.useVELNENO_IAP) ? "icon_cash_s" : "icon_coin_s");
			moneyText.color = ((!flag2) ? Color.red : Color.white);
			// In coin mode the button stays enabled even when short, because OnClickUpgrade then
			// offers a coin pack for the shortfall.
			upgradeButton.isEnabled = ((!ConstInstance.useVELNENO_IAP) ? flag2 : true);
		}
	}

	public virtual void setPropertyName()
	{
		// Name column of the weapon's LevelData row.
		PropertyName.text = LevelData.ItemFullData[tabIndex][equitmentID][LevelData.ITEM_ITEM_NAME];
	}

	/// <summary>
	/// Fills the row for upgrateType and returns true when no further purchase applies. For
	/// levelled stats, column X1 holds the base stat and X1 + n the stat at level n; any value not
	/// read stays "0.1".
	/// </summary>
	public virtual bool setAttributeValue()
	{
		string baseValue = "0.1";
		string currentValue = "0.1";
		string nextValue = "0.1";
		bool flag = false;
		switch (upgrateType)
		{
		case GunUpgradeTabType.DAMAGE:
			baseValue = LevelData.ItemFullData[tabIndex][equitmentID][LevelData.ATTRIBUTE_DAMAGE1];
			upgrade_level = ConstInstance.getStoreItemDataDamage(tabIndex, itemIndex);
			// Damage has three levels. At level 1, current comes from DAMAGE1 + 1, next from
			// DAMAGE1 + 2 and the price from DAMAGE1_COST + 1; at level 3 next stays "0.1" and
			// moneyText is left unchanged.
			flag = upgrade_level == 3;
			if (upgrade_level > 0)
			{
				currentValue = LevelData.ItemFullData[tabIndex][equitmentID][LevelData.ATTRIBUTE_DAMAGE1 + upgrade_level];
			}
			if (!flag)
			{
				nextValue = LevelData.ItemFullData[tabIndex][equitmentID][LevelData.ATTRIBUTE_DAMAGE1 + upgrade_level + 1];
				moneyText.text = LevelData.ItemFullData[tabIndex][equitmentID][LevelData.ATTRIBUTE_DAMAGE1_COST + upgrade_level];
			}
			// The weaponCtlScript calls here pass false while only displaying a tab;
			// updatePurchase passes true after buying.
			weaponCtlScript.upgradeWeaponEmpty(false);
			break;
		case GunUpgradeTabType.MAGAZINE:
			baseValue = LevelData.ItemFullData[tabIndex][equitmentID][LevelData.ATTRIBUTE_CLIP1];
			upgrade_level = ConstInstance.getStoreItemDataMagazineCount(tabIndex, itemIndex);
			// Single-level stats are maxed at 1 and read their price from one fixed cost column
			// rather than one offset by level.
			flag = upgrade_level == 1;
			if (upgrade_level > 0)
			{
				currentValue = LevelData.ItemFullData[tabIndex][equitmentID][LevelData.ATTRIBUTE_CLIP1 + upgrade_level];
			}
			if (!flag)
			{
				nextValue = LevelData.ItemFullData[tabIndex][equitmentID][LevelData.ATTRIBUTE_CLIP1 + upgrade_level + 1];
				moneyText.text = LevelData.ItemFullData[tabIndex][equitmentID][LevelData.ATTRIBUTE_CLIP1_COST];
				weaponCtlScript.upgradeWeaponMagazine(2, false);
			}
			break;
		case GunUpgradeTabType.MUFFLER:
			baseValue = LevelData.ItemFullData[tabIndex][equitmentID][LevelData.ATTRIBUTE_STABLE1];
			upgrade_level = ConstInstance.getStoreItemDataRecoil(tabIndex, itemIndex);
			flag = upgrade_level == 1;
			if (upgrade_level > 0)
			{
				currentValue = LevelData.ItemFullData[tabIndex][equitmentID][LevelData.ATTRIBUTE_STABLE1 + upgrade_level];
			}
			if (!flag)
			{
				nextValue = LevelData.ItemFullData[tabIndex][equitmentID][LevelData.ATTRIBUTE_STABLE1 + upgrade_level + 1];
				moneyText.text = LevelData.ItemFullData[tabIndex][equitmentID][LevelData.ATTRIBUTE_STABLE1_COST];
				weaponCtlScript.upgradeWeaponMuffier(2, false);
			}
			break;
		case GunUpgradeTabType.RELOAD:
			baseValue = LevelData.ItemFullData[tabIndex][equitmentID][LevelData.ATTRIBUTE_RELOAD1];
			upgrade_level = ConstInstance.getStoreItemDataReload(tabIndex, itemIndex);
			flag = upgrade_level == 1;
			if (upgrade_level > 0)
			{
				currentValue = LevelData.ItemFullData[tabIndex][equitmentID][LevelData.ATTRIBUTE_RELOAD1 + upgrade_level];
			}
			if (!flag)
			{
				nextValue = LevelData.ItemFullData[tabIndex][equitmentID][LevelData.ATTRIBUTE_RELOAD1 + upgrade_level + 1];
				moneyText.text = LevelData.ItemFullData[tabIndex][equitmentID][LevelData.ATTRIBUTE_RELOAD1_COST];
			}
			weaponCtlScript.upgradeWeaponEmpty(false);
			break;
		case GunUpgradeTabType.LOAD:
			baseValue = LevelData.ItemFullData[tabIndex][equitmentID][LevelData.ATTRIBUTE_FIRERATE1];
			upgrade_level = ConstInstance.getStoreItemDataLoad(tabIndex, itemIndex);
			flag = upgrade_level == 1;
			if (upgrade_level > 0)
			{
				currentValue = LevelData.ItemFullData[tabIndex][equitmentID][LevelData.ATTRIBUTE_FIRERATE1 + upgrade_level];
			}
			if (!flag)
			{
				nextValue = LevelData.ItemFullData[tabIndex][equitmentID][LevelData.ATTRIBUTE_FIRERATE1 + upgrade_level + 1];
				moneyText.text = LevelData.ItemFullData[tabIndex][equitmentID][LevelData.ATTRIBUTE_FIRERATE1_COST];
			}
			weaponCtlScript.upgradeWeaponEmpty(false);
			break;
		// Scope state 0 means not bought and any other state counts as owned; state 1 shows the
		// equip sprite, other states the remove sprite.
		case GunUpgradeTabType.SCOPE:
			upgrade_level = ConstInstance.getStoreItemDataSinperState(tabIndex, itemIndex);
			flag = upgrade_level != 0;
			if (!flag)
			{
				moneyText.text = LevelData.ItemFullData[tabIndex][equitmentID][LevelData.ATTRIBUTE_SNIPER_COST];
				weaponCtlScript.upgradeWeaponScope(2, false);
			}
			else
			{
				upgradeButton.normalSprite = ((upgrade_level != 1) ? "shop button_remove" : "shop button_equip");
			}
			break;
		case GunUpgradeTabType.GRENADE:
			upgrade_level = ConstInstance.getStoreItemDataGrenade(tabIndex, itemIndex);
			flag = upgrade_level == 1;
			if (!flag)
			{
				moneyText.text = LevelData.ItemFullData[tabIndex][equitmentID][LevelData.ATTRIBUTE_GRENADE_COST];
				weaponCtlScript.upgradeWeaponGrenade(2, false);
			}
			break;
		}
		// The tab's layout type picks the row and its max sets the bar scale before setProperty
		// draws it; a Text row uses only the sprite name.
		NGUITools.SetActive(properties[(int)layoutType[(int)upgrateType]].gameObject, true);
		properties[(int)layoutType[(int)upgrateType]].value_Max = attribute_max_value[(int)upgrateType];
		if (Debug.isDebugBuild)
		{
			Debug.Log("upgrateType=" + upgrateType + ",base_value=" + baseValue + ",plus_value=" + currentValue + ",plus2_value=" + nextValue);
		}
		properties[(int)layoutType[(int)upgrateType]].setProperty(attribute_sprite[(int)upgrateType], UnityBuiltins.parseFloat(baseValue), UnityBuiltins.parseFloat(currentValue), UnityBuiltins.parseFloat(nextValue));
		return flag;
	}

	/// <summary>
	/// Ignores clicks while a purchase is under way, otherwise locks the shop before any charge.
	/// </summary>
	public virtual void OnClickUpgrade(GameObject gameObject)
	{
		if (isPause)
		{
			return;
		}
		isPause = true;
		if ((bool)gunShopMain)
		{
			gunShopMain.setPause(isPause);
		}
		ConstInstance.PlaySound((int)SoundIdx.Button);
		if (Debug.isDebugBuild)
		{
			Debug.Log("UpgradeInfo OnClickUpgrade");
		}
		// The coin path covers every coin-mode purchase except toggling an owned scope, which
		// costs nothing.
		if (ConstInstance.useVELNENO_IAP && (upgrateType != GunUpgradeTabType.SCOPE || ConstInstance.getStoreItemDataSinperState(tabIndex, itemIndex) == 0))
		{
			// Shortfall in coins; e.g. a price of 500 with 320 coins gives 180 and a pack chosen
			// for that amount, while 0 or less buys at once.
			int num = UnityBuiltins.parseInt(moneyText.text) - ConstInstance.getPlayerCoin();
			if (Debug.isDebugBuild)
			{
				Debug.Log(RuntimeServices.op_Addition("OnClickUpgrade needCoin: ", num));
			}
			if (num > 0)
			{
				iapIdx = IAPData.instance.getNeedCoinIndex(num);
				// With showIAPCost the player confirms the pack in a popup first; otherwise the
				// store purchase starts directly.
				if (ConstInstance.showIAPCost)
				{
					showIAPConfirm(true);
					iapConfirm.showPage(true, 1, iapIdx);
				}
				else
				{
					StartCoroutine_Auto(doIAPPurchase());
				}
			}
			else
			{
				updatePurchase();
			}
		}
		else
		{
			updatePurchase();
		}
	}

	/// <summary>
	/// Swaps input between the main and popup cameras so only the visible layer takes clicks, and
	/// attaches the result callback only while the popup is up.
	/// </summary>
	public virtual void showIAPConfirm(bool isShow)
	{
		uiCamera_Main.enabled = !isShow;
		uiCamera_PopUp.enabled = isShow;
		if (isShow)
		{
			iapConfirm.onIAPConfirmResult = onIAPConfirmResult;
		}
		else
		{
			iapConfirm.onIAPConfirmResult = null;
		}
	}

	/// <summary>
	/// Closes the popup first; declining releases the shop lock without buying.
	/// </summary>
	public virtual void onIAPConfirmResult(bool clickBuy)
	{
		showIAPConfirm(false);
		if (clickBuy)
		{
			StartCoroutine_Auto(doIAPPurchase());
		}
		else
		{
			isPause = false;
			if ((bool)gunShopMain)
			{
				gunShopMain.setPause(isPause);
			}
		}
	}

	/// <summary>
	/// Waits for the store coroutine, calls PurchaseWork on success, then checks the coin balance
	/// again before buying.
	/// </summary>
	public virtual IEnumerator doIAPPurchase()
	{
		yield return (Coroutine)StartCoroutine_Auto(IAPData.instance.doItemPurchase(iapIdx));
		if (Debug.isDebugBuild)
		{
			Debug.Log(RuntimeServices.op_Addition("UpgradeInfo OnClickUpgrade, isPurchaseSucceeded: ", IAPData.instance.isPurchaseSucceeded()));
		}
		if (IAPData.instance.isPurchaseSucceeded())
		{
			IAPData.instance.PurchaseWork(iapIdx);
		}
		else
		{
			isPause = false;
			if ((bool)gunShopMain)
			{
				gunShopMain.setPause(isPause);
			}
			yield break;
		}
		// If the balance still falls short of the price, only the coin label is refreshed and the
		// lock is released with nothing bought.
		if (ConstInstance.getPlayerCoin() < UnityBuiltins.parseInt(moneyText.text))
		{
			updateCoin();
			isPause = false;
			if ((bool)gunShopMain)
			{
				gunShopMain.setPause(isPause);
			}
		}
		else
		{
			updatePurchase();
		}
	}

	/// <summary>
	/// Records the purchase for upgrateType, charges the price in moneyText unless it was a free
	/// scope toggle, and always releases the shop lock at the end.
	/// </summary>
	public virtual void updatePurchase()
	{
		bool flag = true;
		switch (upgrateType)
		{
		case GunUpgradeTabType.DAMAGE:
			ConstInstance.setStoreItemDataDamage(tabIndex, itemIndex, upgrade_level + 1);
			break;
		case GunUpgradeTabType.MAGAZINE:
			ConstInstance.setStoreItemDataMagazineCount(tabIndex, itemIndex, 2);
			weaponCtlScript.upgradeWeaponMagazine(2, true);
			break;
		case GunUpgradeTabType.MUFFLER:
			ConstInstance.setStoreItemDataRecoil(tabIndex, itemIndex, 2);
			weaponCtlScript.upgradeWeaponMuffier(2, true);
			break;
		case GunUpgradeTabType.RELOAD:
			ConstInstance.setStoreItemDataReload(tabIndex, itemIndex, upgrade_level + 1);
			break;
		case GunUpgradeTabType.LOAD:
			ConstInstance.setStoreItemDataLoad(tabIndex, itemIndex, upgrade_level + 1);
			break;
		case GunUpgradeTabType.SCOPE:
		{
			int storeItemDataSinperState = ConstInstance.getStoreItemDataSinperState(tabIndex, itemIndex);
			if (storeItemDataSinperState != 0)
			{
				// An owned scope toggles: state 1 becomes 2 and any other state becomes 1; flag
				// false then skips the charge, mission count and tab refresh.
				storeItemDataSinperState = ((storeItemDataSinperState != 1) ? 1 : 2);
				ConstInstance.setStoreItemDataSinper(tabIndex, itemIndex, storeItemDataSinperState);
				weaponCtlScript.upgradeWeaponScope(storeItemDataSinperState, true);
				upgradeButton.normalSprite = ((storeItemDataSinperState != 1) ? "shop button_remove" : "shop button_equip");
				flag = false;
			}
			else
			{
				ConstInstance.setStoreItemDataSinper(tabIndex, itemIndex, 2);
				weaponCtlScript.upgradeWeaponScope(2, true);
			}
			break;
		}
		case GunUpgradeTabType.GRENADE:
			ConstInstance.setStoreItemDataGrenade(tabIndex, itemIndex, 2);
			weaponCtlScript.upgradeWeaponGrenade(2, true);
			break;
		}
		// Only real purchases count toward the weapon-upgrade mission and deduct the price from
		// the active currency.
		if (flag)
		{
			ConstInstance.missionEventAct[MissionData.MISSION_EVENT_UPDATE_WEAPON]++;
			if (ConstInstance.useVELNENO_IAP)
			{
				ConstInstance.updatePlayerCoin(-UnityBuiltins.parseInt(moneyText.text));
				updateCoin();
			}
			else
			{
				ConstInstance.updatePlayerCash(-UnityBuiltins.parseInt(moneyText.text));
				updateCash();
			}
			// Re-runs setTabs for the same weapon with false, unlike the true used in
			// SetWenponData.
			upgradeTabHandler.setTabs(tabIndex, itemIndex, equitmentID, false);
		}
		isPause = false;
		if ((bool)gunShopMain)
		{
			gunShopMain.setPause(isPause);
		}
	}

	/// <summary>
	/// Maps the buttons Button1 to Button7 onto the seven tab types by GameObject name; any other
	/// name does nothing.
	/// </summary>
	public virtual void OnClickItem(GameObject gameObject)
	{
		if (Debug.isDebugBuild)
		{
			Debug.Log("UpgradeInfo OnClickItem = " + gameObject.name);
		}
		string buttonName = gameObject.name;
		if (buttonName == "Button1")
		{
			setLayout(GunUpgradeTabType.DAMAGE);
		}
		else if (buttonName == "Button2")
		{
			setLayout(GunUpgradeTabType.MAGAZINE);
		}
		else if (buttonName == "Button3")
		{
			setLayout(GunUpgradeTabType.MUFFLER);
		}
		else if (buttonName == "Button4")
		{
			setLayout(GunUpgradeTabType.RELOAD);
		}
		else if (buttonName == "Button5")
		{
			setLayout(GunUpgradeTabType.LOAD);
		}
		else if (buttonName == "Button6")
		{
			setLayout(GunUpgradeTabType.SCOPE);
		}
		else if (buttonName == "Button7")
		{
			setLayout(GunUpgradeTabType.GRENADE);
		}
	}

	/// <summary>
	/// Plays the button sound and logs; no balance changes here or in OnClickAddCoin.
	/// </summary>
	public virtual void OnClickAddCash(GameObject gameObject)
	{
		ConstInstance.PlaySound((int)SoundIdx.Button);
		if (Debug.isDebugBuild)
		{
			Debug.Log("UpgradeInfo OnClickAddCash");
		}
	}

	public virtual void OnClickAddCoin(GameObject gameObject)
	{
		ConstInstance.PlaySound((int)SoundIdx.Button);
		if (Debug.isDebugBuild)
		{
			Debug.Log("UpgradeInfo OnClickAddCoin");
		}
	}

	/// <summary>
	/// Caches the cash balance, shows it, and colours it red only at exactly zero; updateCoin does
	/// the same for coins.
	/// </summary>
	public virtual void updateCash()
	{
		currentCash = ConstInstance.getPlayerCash();
		cashText.text = string.Empty + currentCash;
		cashText.color = ((currentCash == 0) ? Color.red : Color.white);
	}

	public virtual void updateCoin()
	{
		currentCoin = ConstInstance.getPlayerCoin();
		coinText.text = string.Empty + currentCoin;
		coinText.color = ((currentCoin == 0) ? Color.red : Color.white);
	}

	public virtual void Main()
	{
	}
}
