// The host's scene table: the "GunShop" scene (the item list with its tabs, the item detail, the
// ammo panel, the upgrade page and the previews), and the weapon models it loads.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    static void GunShop()
    {
        // The weapon models the previews load: blank, with the weapon script.
        for (int tab = 0; tab < 3; tab++)
            for (int eid = 0; eid < LevelData.ItemFullData[tab].Length; eid++)
            {
                // The path is declared inside the loop, so each lambda captures its own path. Each
                // registered model is a bare object named after that path with only a ModelWeapon,
                // unlike RegisterPlayer's weapons, which also have a layer and a fire sound.
                string path = "prefab/weapons/" + LevelData.getItemDataPrefabName(tab, eid);
                Resources.Register(path, () => new GameObject(path).AddComponent<ModelWeapon>().gameObject);
            }

        GunShopMain shop = Add<GunShopMain>("GunShopMain");
        UICamera main = UIRoot("UI Root", out GameObject root);
        UICamera tabs = UIRoot("UI Root Tab", out GameObject tabRoot);
        // The same three UI roots as in GameLevelSelect; the pop-up root and the IAP confirm under
        // it are both built with false.
        UICamera popUps = UIRoot("UI Root PopUp", out GameObject popUp, false);
        IAPConfirmHandler iapConfirm = Add<IAPConfirmHandler>("IAPConfirm", popUp, false);

        // The list page: tabs, lists of entries, the detail of the picked entry.
        shop.tabPage = tabRoot;
        shop.mainPage = Obj("MainPage", root);
        // The chained assignment gives the shop's field and the local list the same item handler.
        GunShopItemHandler list = shop.gunShopItemHandler = Add<GunShopItemHandler>("ItemList", shop.mainPage);
        list.weaponCtlScript = Add<WeaponCtl>("WeaponPreview", shop.mainPage);
        list.characterCtlScript = Add<CharacterCtl>("CharacterPreview", shop.mainPage);
        // The character preview gets its Animator here; the weapon preview gets nothing extra.
        list.characterCtlScript.animator = list.characterCtlScript.gameObject.AddComponent<Animator>();
        list.tabGroup = Add<ButtonGroupHandler>("Tabs", tabRoot);
        string[] tabNames = { "TabPrimary", "TabSecondary", "TabEquipment", "TabCharacter" };
        // Four tab buttons, one for each tab index 0 to 3, each calling OnClickTab on the item
        // handler; the weapon models registered above cover only the first three tabs.
        list.tabGroup.Tabs = tabNames.Select(name => Button(name, list.tabGroup.gameObject, list, "OnClickTab")).ToArray();
        // tabRemind and itemLists are indexed up to 3, so both must already hold four slots; each
        // tab's background sprite is "shop_tab_" plus its index.
        for (int tab = 0; tab < 4; tab++)
        {
            Sprite("Background", list.tabGroup.Tabs[tab], "shop_tab_" + tab);
            list.tabRemind[tab] = Sprite("New", list.tabGroup.Tabs[tab], "icon_new").gameObject;
            list.itemLists[tab] = Add<UITable>("List" + tab, list.gameObject);
            // Each store entry becomes a button named by getItemDataItemName that calls
            // OnClickItem; its GunShopItem keeps the tab and the entry's index.
            for (int i = 0; i < ConstInstance.StoreItemData[tab].Length; i++)
            {
                GameObject entry = Button(LevelData.getItemDataItemName(tab, i), list.itemLists[tab].gameObject, list, "OnClickItem");
                GunShopItem item = entry.AddComponent<GunShopItem>();
                item.itemType = tab;
                item.itemIndex = i;
                item.nameText = Label("Name", entry);
                item.moneyText = Label("Price", entry);
                item.moneyIcon = Sprite("MoneyIcon", entry);
                item.statusIcon = Sprite("Status", entry);
            }
        }

        // One MainInfo is shared by the shop and the item handler, and it holds links back to
        // both.
        GunShopMainInfo info = shop.gunShopMainInfo = list.gunShopMainInfo = Add<GunShopMainInfo>("MainInfo", shop.mainPage);
        info.gunShopItemHandler = list;
        info.gunShopMain = shop;
        info.iapConfirm = iapConfirm;
        info.uiCamera_Main = main;
        info.uiCamera_Tab = tabs;
        info.uiCamera_PopUp = popUps;
        info.PropertyName = Label("ItemName", info.gameObject);
        info.TypeIcon = Sprite("TypeIcon", info.gameObject);
        // Eight property rows, Property1 to Property8; ShopProperty gives only Property7 a skill
        // icon.
        info.properties = Enumerable.Range(1, 8).Select(i => ShopProperty("Property" + i, info.gameObject)).ToArray();
        // Buy calls OnClickButton1 and Try calls OnClickButton2; the array keeps their UIButtons
        // in that order, buy first.
        info.buttons = new[] { Button("BuyButton", info.gameObject, info, "OnClickButton1"), Button("TryButton", info.gameObject, info, "OnClickButton2") }
            .Select(b => b.GetComponent<UIButton>()).ToArray();
        info.moneyIcon = Sprite("MoneyIcon", info.gameObject);
        info.moneyText = Label("Price", info.gameObject);
        // The cash and coin labels start at "0" and sit on the main page, not on the info panel.
        info.cashText = Label("Cash", shop.mainPage, "0");
        info.coinText = Label("Coin", shop.mainPage, "0");
        Button("AddCash", shop.mainPage, info, "OnClickAddCash");
        Button("AddCoin", shop.mainPage, info, "OnClickAddCoin");
        info.unityAdsHandler = Add<UnityAdsHandler>("UnityAds", shop.mainPage);
        // The ads handler starts disabled, and the free-coin button's message is aimed at it.
        info.unityAdsHandler.enabled = false;
        info.freeCoinButtion = Button("FreeCoin", shop.mainPage, info.unityAdsHandler, "OnClickFreeCoin").GetComponent<UIButton>();
        // The ammo panel lives under the info panel, but its buy button calls OnClickBuyAmmo on
        // the info, not on the panel.
        GunShopSubInfo ammo = info.gunShopSubInfo = Add<GunShopSubInfo>("AmmoPanel", info.gameObject);
        ammo.ammoText = Label("Ammo", ammo.gameObject);
        ammo.costText = Label("AmmoCost", ammo.gameObject);
        ammo.buyButton = Button("BuyAmmo", ammo.gameObject, info, "OnClickBuyAmmo").GetComponent<UIButton>();
        Button("Back", shop.mainPage, shop, "OnClickBack");

        // The upgrade page of one weapon: a tab a stat, its detail, the one-key popup.
        shop.upgradePage = Obj("UpgradePage", root, false);
        UpgradeInfo upgrade = shop.upgradeInfo = Add<UpgradeInfo>("UpgradeInfo", shop.upgradePage);
        UpgradeTabHandler upgradeTabs = upgrade.upgradeTabHandler = Add<UpgradeTabHandler>("UpgradeTabs", shop.upgradePage);
        // One WeaponCtl serves both the upgrade info and the shop, apart from the list page's
        // preview.
        upgrade.weaponCtlScript = shop.weaponCtlScript = Add<WeaponCtl>("UpgradeWeapon", shop.upgradePage);
        // The upgrade info and its tab handler share the shop, the IAP confirm and the main and
        // pop-up cameras; neither gets the tab root's camera.
        upgrade.gunShopMain = upgradeTabs.gunShopMain = shop;
        upgrade.iapConfirm = upgradeTabs.iapConfirm = iapConfirm;
        upgrade.uiCamera_Main = upgradeTabs.uiCamera_Main = main;
        upgrade.uiCamera_PopUp = upgradeTabs.uiCamera_PopUp = popUps;
        upgrade.PropertyName = Label("WeaponName", upgrade.gameObject);
        // Two rows, one of type Attribute and one of type Text.
        upgrade.properties = new[] { UpgradeRow("Attribute", upgrade.gameObject, UpgradePropertyType.Attribute), UpgradeRow("Text", upgrade.gameObject, UpgradePropertyType.Text) };
        GameObject price = Obj("PriceBox", upgrade.gameObject);
        upgrade.moneyIcon = Sprite("MoneyIcon", price);
        upgrade.moneyText = Label("Price", price);
        // The "MAX" label is stored as its object, not as a label.
        upgrade.maxLevelText = Label("MaxLevel", upgrade.gameObject, "MAX").gameObject;
        upgrade.upgradeButton = Button("UpgradeButton", upgrade.gameObject, upgrade, "OnClickUpgrade").GetComponent<UIButton>();
        upgrade.cashText = Label("Cash", shop.upgradePage, "0");
        upgrade.coinText = Label("Coin", shop.upgradePage, "0");
        Button("Back", shop.upgradePage, shop, "OnClickBack");
        upgradeTabs.upgradeInfo = upgrade;
        upgradeTabs.uiTable = Add<UITable>("TabTable", upgradeTabs.gameObject);
        // Seven tabs, Button1 to Button7. Besides OnClick to the tab handler, each tab carries
        // another UIButtonMessage sending OnClickItem to the upgrade info, so one click reaches
        // both.
        upgradeTabs.Tabs = Enumerable.Range(1, 7).Select(i =>
        {
            GameObject tab = Button("Button" + i, upgradeTabs.uiTable.gameObject, upgradeTabs, "OnClick");
            UIButtonMessage toInfo = tab.AddComponent<UIButtonMessage>();
            toInfo.target = upgrade.gameObject;
            toInfo.functionName = "OnClickItem";
            Sprite("Background", tab, "upgrade_tab_" + i);
            Sprite("upgrade_star", tab);
            return tab;
        }).ToArray();
        upgradeTabs.upgradeOneKey = Button("OneKey", shop.upgradePage, upgradeTabs, "onButtonOneKey").GetComponent<UIButton>();
        // The one-key pop-up sits under the pop-up root and is built with false; its OK and Cancel
        // buttons call back into the tab handler.
        upgradeTabs.oneKeyPopup = Obj("OneKeyPopup", popUp, false);
        upgradeTabs.oneKeyInfo = Label("OneKeyInfo", upgradeTabs.oneKeyPopup);
        Button("OneKeyOK", upgradeTabs.oneKeyPopup, upgradeTabs, "onOneKeyButtonOK");
        Button("OneKeyCancel", upgradeTabs.oneKeyPopup, upgradeTabs, "onOneKeyButtonCancel");
    }

    static GunShopProperty ShopProperty(string name, GameObject parent)
    {
        GunShopProperty row = Add<GunShopProperty>(name, parent);
        row.propertyName = Sprite("Name", row.gameObject);
        row.value = Label("Value", row.gameObject);
        row.progressbar_bg = Sprite("Bar", row.gameObject, "progressbar_bg");
        row.progressbar_plus = Sprite("BarPlus", row.gameObject, "progressbar_plus");
        row.progressbar_base = Sprite("BarBase", row.gameObject, "progressbar_base");
        // Only the seventh property row gets a skill icon.
        if (name == "Property7") row.skillIcon = Sprite("SkillIcon", row.gameObject);
        return row;
    }

    static UpgradeProperty UpgradeRow(string name, GameObject parent, UpgradePropertyType type)
    {
        UpgradeProperty row = Add<UpgradeProperty>(name, parent);
        row.propertyType = type;
        row.propertyName = Sprite("Name", row.gameObject);
        row.value = Label("Value", row.gameObject);
        row.progressbar_bg = Sprite("Bar", row.gameObject, "progressbar_bg");
        // Beyond ShopProperty's bars, an upgrade row has a second plus bar, progressbar_plus2.
        row.progressbar_plus2 = Sprite("BarPlus2", row.gameObject, "progressbar_plus2");
        row.progressbar_plus = Sprite("BarPlus", row.gameObject, "progressbar_plus");
        row.progressbar_base = Sprite("BarBase", row.gameObject, "progressbar_base");
        return row;
    }
}
