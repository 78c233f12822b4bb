using UnityEngine;
using Paladin.Util;

/// <summary>
/// The "GunShop" scene: the item list page and a weapon's upgrade page. It opens where the caller
/// asked (a weapon's upgrade page after a skipped revive, the tried gun after a training run, else
/// the equipped primary weapon); Back or the back key leaves the upgrade page, then the shop, for
/// the scene it came from.
/// </summary>
[System.Serializable]
public class GunShopMain : MonoBehaviour
{
	public GameObject mainPage;
	/// <summary>The tab bar (under its own UI camera), shown with the list page.</summary>
	public GameObject tabPage;
	public GameObject upgradePage;
	public GunShopMainInfo gunShopMainInfo;
	public GunShopItemHandler gunShopItemHandler;
	public UpgradeInfo upgradeInfo;
	public WeaponCtl weaponCtlScript;

	private AdMobViewer adViewer;
	private bool isPause = false;

	public virtual void Start ()
	{
		if (ConstInstance.openUpgradingPage) {
			ConstInstance.openUpgradingPage = false;
			int tab = ConstInstance.GunShopUpgradeTabIndex;
			int idx = ConstInstance.playerInfo.EquipmentIndex[tab];
			gunShopItemHandler.openTab(tab, idx);
			openWeaponPage(tab, idx, ConstInstance.StoreItemData[tab][idx][0]);
		} else if (ConstInstance.openTrainingfromStore) {
			ConstInstance.openTrainingfromStore = false;
			gunShopItemHandler.openTab(ConstInstance.GunShopTryTabIndex, ConstInstance.GunShopTryItemIndex[ConstInstance.GunShopTryTabIndex]);
		} else
			gunShopItemHandler.openTab(0, ConstInstance.playerInfo.EquipmentIndex[0]);
		showAD(true);
	}

	public virtual void Update ()
	{
		if (isPause)
			return;
		if (Utility.onBack_check())
			goBack();
	}

	public virtual void setPause (bool pause)
	{
		isPause = pause;
		showAD(!pause);
	}

	public virtual void showAD (bool isShow)
	{
		if (!ConstInstance.useAdMob)
			return;
		if (adViewer == null)
			adViewer = new AdMobViewer((int)ConstInstance.operatorChannel, (int)ConstInstance.buildLocal, false);
		adViewer.setupAds(isShow, 81, ConstInstance.showAdMobDebug);
	}

	public virtual void openWeaponPage (int tab, int itemIndex, int equitmentID)
	{
		mainPage.SetActive(false);
		tabPage.SetActive(false);
		upgradePage.SetActive(true);
		weaponCtlScript.setWeapon("prefab/weapons/", LevelData.getItemDataPrefabName(tab, equitmentID), new int[] {
			ConstInstance.getStoreItemDataSinperState(tab, itemIndex), ConstInstance.getStoreItemDataRecoilState(tab, itemIndex),
			ConstInstance.getStoreItemDataGrenadeState(tab, itemIndex), ConstInstance.getStoreItemDataMagazineCountState(tab, itemIndex)});
		upgradeInfo.SetWenponData(tab, itemIndex, equitmentID);
	}

	public virtual void OnClickBack (GameObject gameObject)
	{
		if (isPause)
			return;
		ConstInstance.PlaySound((int)SoundIdx.Back);
		goBack();
	}

	/// <summary>The upgrade page goes back to the list; the list leaves the shop, saved.</summary>
	public virtual void goBack ()
	{
		if (upgradePage.activeSelf) {
			upgradePage.SetActive(false);
			mainPage.SetActive(true);
			tabPage.SetActive(true);
			gunShopMainInfo.updateMainLayout();
			return;
		}
		isPause = true;
		showAD(false);
		ConstInstance.storeData(StoreDataType.Equipments, true);
		ConstInstance.storeData(StoreDataType.PlayerInfo, true);
		ConstInstance.storeData(StoreDataType.MissionEvent, true);
		ConstInstance.writeFile();
		if (ConstInstance.openStorefromGame)
			ConstInstance.instance.levelLoadFade.FadeAndLoadLevel(LevelResourceLoader.getLevelName());
		else
			ConstInstance.instance.levelLoadFade.FadeAndLoadLevel("GameLevelSelect", true);
	}
}
