using UnityEngine;

/// <summary>
/// One entry of the gun shop list: an item of a tab (GunShopTabType) at its store index, with
/// its name, its price (a plain integer, in cash or coins) and its status badge. Its state is
/// ConstInstance.StoreItemData[tab][index] ([0] the LevelData row, [1] the ItemStatus).
/// </summary>
[System.Serializable]
public class GunShopItem : MonoBehaviour
{
	public UILabel nameText;
	public UILabel moneyText;
	public UISprite moneyIcon;
	public UISprite statusIcon;

	string[] moneyIconName = new string[] {"icon_cash_s", "icon_coin_s"};
	string[] statusSprite = new string[] {"", "shop_owned", "shop_equipped", "shop_lock"};

	public int itemType;
	public int itemIndex;

	public virtual void Awake ()
	{
		nameText.text = LevelData.ItemFullData[itemType][getEquitmentID()][LevelData.ITEM_ITEM_NAME];
	}

	/// <summary>Redraws the price (red when short) and the status badge.</summary>
	public virtual void updateItem ()
	{
		int status = getItemStatus();
		int moneyType = getMoneyIconType();
		int price = int.Parse(LevelData.ItemFullData[itemType][getEquitmentID()][moneyType == 0 ? LevelData.ITEM_ITEM_COST : LevelData.ITEM_ITEM_COIN]);
		moneyText.text = string.Empty + price;
		moneyText.color = (moneyType == 0 ? ConstInstance.getPlayerCash() : ConstInstance.getPlayerCoin()) >= price ? Color.white : Color.red;
		moneyIcon.spriteName = moneyIconName[moneyType];
		moneyText.gameObject.SetActive(status == 0);
		moneyIcon.gameObject.SetActive(status == 0);
		statusIcon.gameObject.SetActive(status != 0);
		statusIcon.spriteName = statusSprite[status];
	}

	public virtual int getItemType ()
	{
		return itemType;
	}

	public virtual int getItemIndex ()
	{
		return itemIndex;
	}

	public virtual int getEquitmentID ()
	{
		return ConstInstance.StoreItemData[itemType][itemIndex][0];
	}

	public virtual int getItemStatus ()
	{
		return ConstInstance.StoreItemData[itemType][itemIndex][1];
	}

	/// <summary>Cash for an item with a cash price, coins for one sold only for coins.</summary>
	public virtual int getMoneyIconType ()
	{
		bool coinOnly = int.Parse(LevelData.ItemFullData[itemType][getEquitmentID()][LevelData.ITEM_ITEM_COST]) == 0
			&& int.Parse(LevelData.ItemFullData[itemType][getEquitmentID()][LevelData.ITEM_ITEM_COIN]) > 0;
		return (int)(coinOnly ? MoneyIconType.Coin : MoneyIconType.Cash);
	}
}
