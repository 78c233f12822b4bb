// The host's scene table: the "IAPStore" scene.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Builds the store scene by filling ProductMain's fields with the widgets it uses. Each Button
    /// call names the object its click goes to and the method, most of them on store itself.
    /// </summary>
    static void IAPStore()
    {
        ProductMain store = Add<ProductMain>("ProductMain");
        store.backlevelName = "GameLevelSelect";
        store.uiCamera_Main = UIRoot("UI Root", out GameObject root);
        store.cashText = Label("Cash", root);
        store.coinText = Label("Coin", root);
        store.buttonGroupHandler = Add<ButtonGroupHandler>("Tabs", root);
        // The table is a child of the tabs object, so the ten product tabs built below sit inside
        // the button group.
        store.uiTable = Add<UITable>("Table", store.buttonGroupHandler.gameObject);
        // One focus sprite is shared by all ten tabs through ProductData.uiFocus, so there is a
        // single focus marker for the whole list.
        UISprite focus = Sprite("Focus", root, "iap_focus");
        // One tab a store item, named as IAPStoreItemIndex names it.
        store.productObject = Enumerable.Range(0, 10).Select(i =>
        {
            // Casting i to IAPStoreItemIndex names the tab after the enum member; for a number the
            // enum has no member for, ToString gives the digits instead.
            GameObject tab = Button(((IAPStoreItemIndex)i).ToString(), store.uiTable.gameObject, store, "OnButtonChoose");
            ProductData data = tab.AddComponent<ProductData>();
            data.itemIndex = i;
            // i runs 0 to 9, so the icon name always ends in two digits, e.g. i = 3 gives
            // "iap_icon_03".
            data.itemTexture = Sprite("Icon", tab, "iap_icon_0" + i);
            data.haveTexture = Sprite("Owned", tab, "iap_owned");
            // The owned badge starts hidden.
            data.haveTexture.gameObject.SetActive(false);
            data.uiFocus = focus;
            return tab;
        }).ToArray();
        // The same array is the store's productObject and the group's Tabs, so index i in both is
        // the tab whose itemIndex is i.
        store.buttonGroupHandler.Tabs = store.productObject;
        store.ItemMessage = Sprite("ItemMessage", root);
        store.ItemPriceSprite = Sprite("ItemPriceSprite", root);
        store.ItemPriceText = Label("ItemPrice", root);
        store.ItemPriceTextArial = Label("ItemPriceArial", root);
        store.ItemStatus = Sprite("ItemOwned", root, "iap_owned");
        store.buyButton = Button("ButtonBuy", root, store, "OnButtonPurchase").GetComponent<UIButton>();
        store.restoreButton = Button("ButtonRestore", root, store, "OnButtonRestore").GetComponent<UIButton>();
        store.backButton = Button("ButtonBack", root, store, "OnButtonBack").GetComponent<UIButton>();
        store.loadingIcon = Sprite("Loading", root, "loading").gameObject;
        store.unityAdsHandler = Add<UnityAdsHandler>("UnityAds", root);
        // The free coin button sends its click to the ads handler, not to the store.
        store.freeCoinButtion = Button("ButtonFreeCoin", root, store.unityAdsHandler, "OnClickFreeCoin").GetComponent<UIButton>();

        // The coin-for-cash confirm popup.
        store.uiCamera_PopUp = UIRoot("UI Root PopUp", out GameObject popUp, false);
        store.purchaseConfirmPage = Obj("PurchaseConfirmPage", popUp);
        store.gui_purchaseConfirm_bg = Sprite("ConfirmBg", store.purchaseConfirmPage, "popup_bg");
        store.gui_purchaseConfirm_Coin = Label("ConfirmCoin", store.purchaseConfirmPage);
        store.gui_purchaseConfirm_Cash = Label("ConfirmCash", store.purchaseConfirmPage);
        Button("ButtonConfirmOK", store.purchaseConfirmPage, store, "OnButtonPurchaseConfirmOK");
        Button("ButtonConfirmCancel", store.purchaseConfirmPage, store, "OnButtonPurchaseConfirmCancel");
        // This back button hangs on the popup root itself and calls the same OnButtonBack as the
        // main back button.
        store.purchaseConfirmPageBackBtn = Button("ButtonConfirmBack", popUp, store, "OnButtonBack");
    }
}
