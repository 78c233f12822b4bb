using UnityEngine;

/// <summary>
/// The gun shop's tabbed list (primary, secondary, equipment, character: GunShopTabType). It
/// holds one GunShopItem a store entry, in the tab's list; picking one shows its detail in
/// gunShopMainInfo and its model in the preview.
/// </summary>
[System.Serializable]
public class GunShopItemHandler : MonoBehaviour
{
	public ButtonGroupHandler tabGroup;
	/// <summary>[tab] the "new" badge of a tab holding an item the player can now buy.</summary>
	public GameObject[] tabRemind = new GameObject[4];
	/// <summary>[tab] the list the tab's entries go in.</summary>
	public UITable[] itemLists = new UITable[4];
	public GunShopMainInfo gunShopMainInfo;
	public WeaponCtl weaponCtlScript;
	public CharacterCtl characterCtlScript;

	GunShopItem[][] items;
	int tabIndex = 0;
	GunShopItem currentItem;

	public virtual void Awake ()
	{
		items = new GunShopItem[itemLists.Length][];
		for (int tab = 0; tab < items.Length; tab++) {
			items[tab] = new GunShopItem[ConstInstance.StoreItemData[tab].Length];
			foreach (GunShopItem item in itemLists[tab].GetComponentsInChildren<GunShopItem>(true)) {
				items[tab][item.getItemIndex()] = item;
				item.updateItem();
			}
			itemLists[tab].repositionNow = true;
		}
	}

	/// <summary>Shows a tab with one of its entries picked.</summary>
	public virtual void openTab (int tab, int itemIndex)
	{
		tabIndex = tab;
		tabGroup.setTabIndex(tab);
		for (int i = 0; i < itemLists.Length; i++)
			itemLists[i].gameObject.SetActive(i == tab);
		selectItem(items[tab][itemIndex]);
		updateMoneyStatus();
	}

	/// <summary>A tab button: the tab opens on its equipped entry (the first without one).</summary>
	public virtual void OnClickTab (GameObject gameObject)
	{
		ConstInstance.PlaySound((int)SoundIdx.Button);
		int tab = System.Array.IndexOf(tabGroup.Tabs, gameObject);
		int equipped = ConstInstance.playerInfo.EquipmentIndex[tab];
		openTab(tab, equipped != -1 ? equipped : 0);
	}

	public virtual void OnClickItem (GameObject gameObject)
	{
		ConstInstance.PlaySound((int)SoundIdx.Button);
		selectItem(gameObject.GetComponent<GunShopItem>());
	}

	public virtual void selectItem (GunShopItem item)
	{
		currentItem = item;
		gunShopMainInfo.setLayout(item);
		int tab = item.getItemType(), idx = item.getItemIndex(), eid = item.getEquitmentID();
		weaponCtlScript.gameObject.SetActive(tab != (int)GunShopTabType.CHARACTER);
		characterCtlScript.gameObject.SetActive(tab == (int)GunShopTabType.CHARACTER);
		if (tab == (int)GunShopTabType.CHARACTER)
			characterCtlScript.setCharacter(eid);
		else
			weaponCtlScript.setWeapon("prefab/weapons/", LevelData.getItemDataPrefabName(tab, eid), new int[] {
				ConstInstance.getStoreItemDataSinperState(tab, idx), ConstInstance.getStoreItemDataRecoilState(tab, idx),
				ConstInstance.getStoreItemDataGrenadeState(tab, idx), ConstInstance.getStoreItemDataMagazineCountState(tab, idx)});
	}

	public virtual int getTabIndex ()
	{
		return tabIndex;
	}

	/// <summary>The primary and secondary store index to play: the equipped ones, the picked entry in its own tab.</summary>
	public virtual int[] getCurrentItemIndex ()
	{
		int[] index = new int[] {ConstInstance.playerInfo.EquipmentIndex[0], ConstInstance.playerInfo.EquipmentIndex[1]};
		if (tabIndex < index.Length)
			index[tabIndex] = currentItem.getItemIndex();
		return index;
	}

	/// <summary>Redraws one entry; with updateRemind the tabs' "new" badges too.</summary>
	public virtual void setItemProperty (int tab, int itemIndex, bool updateRemind)
	{
		items[tab][itemIndex].updateItem();
		if (updateRemind)
			updateTabRemind();
	}

	/// <summary>The balance changed: every price colour and the "new" badges.</summary>
	public virtual void updateMoneyStatus ()
	{
		foreach (GunShopItem[] tabItems in items)
			foreach (GunShopItem item in tabItems)
				item.updateItem();
		updateTabRemind();
	}

	public virtual void updateTabRemind ()
	{
		bool[] remind = ConstInstance.getGunRemindState();
		for (int tab = 0; tab < tabRemind.Length; tab++)
			tabRemind[tab].SetActive(remind[tab]);
	}
}
