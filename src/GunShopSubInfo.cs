using UnityEngine;

/// <summary>
/// The ammo panel of an owned item: the ammo stored (ConstInstance.StoreItemData[tab][index][2])
/// against its limit, and the price of one refill. doBuyAmmo adds a refill's supply up to the
/// limit; the caller takes the cash.
/// </summary>
[System.Serializable]
public class GunShopSubInfo : MonoBehaviour
{
	public UILabel ammoText;
	public UILabel costText;
	public UIButton buyButton;

	int tabIndex;
	int itemIndex;
	int equitmentID;

	public virtual void setLayout (GunShopItem gunShopItem)
	{
		setLayout(gunShopItem.getItemType(), gunShopItem.getItemIndex());
	}

	public virtual void setLayout (int _tabIndex, int _itemIndex)
	{
		tabIndex = _tabIndex;
		itemIndex = _itemIndex;
		equitmentID = ConstInstance.StoreItemData[tabIndex][itemIndex][0];
		updateLayout();
	}

	public virtual void updateLayout ()
	{
		int ammo = ConstInstance.StoreItemData[tabIndex][itemIndex][2];
		int limit = getAmmoLimit();
		ammoText.text = ammo + "/" + limit;
		costText.text = string.Empty + getAmmoCost();
		buyButton.isEnabled = getAmmoCost() != 0 && ammo < limit;
	}

	public virtual int getAmmoCost ()
	{
		return int.Parse(LevelData.ItemFullData[tabIndex][equitmentID][LevelData.ITEM_SUBITEM_COST]);
	}

	public virtual int getAmmoLimit ()
	{
		return int.Parse(LevelData.ItemFullData[tabIndex][equitmentID][LevelData.ITEM_SUBITEM_LIMIT]);
	}

	public virtual void doBuyAmmo ()
	{
		int supply = int.Parse(LevelData.ItemFullData[tabIndex][equitmentID][LevelData.ITEM_SUBITEM_SUPPLY]);
		int ammo = ConstInstance.StoreItemData[tabIndex][itemIndex][2];
		ConstInstance.StoreItemData[tabIndex][itemIndex][2] = Mathf.Min(getAmmoLimit(), ammo + supply);
		if (tabIndex == (int)GunShopTabType.EQUIPMENT) MissionData.countItemAction(equitmentID, ConstInstance.StoreItemData[tabIndex][itemIndex][2] - ammo, MissionData.MISSION_EVENT_BUY_GRENADE, MissionData.MISSION_EVENT_BUY_FLASH_G);
		updateLayout();
	}
}
