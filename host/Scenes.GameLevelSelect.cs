// The host's scene table: the "GameLevelSelect" scene. Three UI roots as the editor's scene has them:
// the main screen (sub-levels, Play, Back, shop, missions), the draggable tab strip, and the pop-ups
// (daily gift, missions: Scenes.MissionPage).
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    static void GameLevelSelect()
    {
        GameLevelSelectMain main = Add<GameLevelSelectMain>("GameLevelSelectMain");
        UICamera mainCamera = UIRoot("UI Root", out GameObject root);
        UICamera tabCamera = UIRoot("UI Root Tab", out GameObject tabRoot);
        // Three UI roots, each with its own UICamera; only the pop-up root is built with false.
        UICamera popUpCamera = UIRoot("UI Root PopUp", out GameObject popUp, false);

        main.totalStar = Label("TotalStar", root);
        Button("ButtonBack", root, main, "openMainMenu");
        main.shopButton = Button("ButtonShop", root, main, "openStore");
        main.missionButton = Button("ButtonMission", root, main, "openMissionEvent");
        // The mission alert sprite is a child of the mission button, not of the root.
        main.missionEventAlert = Sprite("MissionAlert", main.missionButton, "alert").gameObject;

        SubLevelHandler subLevels = Add<SubLevelHandler>("SubLevelHandler", root);
        subLevels.SubLevelRoot = Obj("SubLevels", root);
        // The tile prefab is built outside the scene, and its button message is bound to this
        // handler's object, calling OnClickItem.
        subLevels.SubLevelPrefab = EngineLoop.OutsideScene(() => SubLevelTile(subLevels));

        // The tab handler and the sub-level handler each keep the other; the tuple below sets both
        // links in one statement.
        LevelTabHandler tabs = Add<LevelTabHandler>("LevelTabHandler", root);
        (tabs.subLevelHandler, subLevels.levelTabHandler) = (subLevels, tabs);
        // The same three cameras also go to the gift and mission handlers below.
        tabs.gameLevelSelectMain = main;
        (tabs.uiCamera_Main, tabs.uiCamera_Tab, tabs.uiCamera_PopUp) = (mainCamera, tabCamera, popUpCamera);
        // The draggable camera is added on the tab root's UICamera object.
        tabs.viewCamera = tabCamera.gameObject.AddComponent<UIDraggableCamera>();
        tabs.LevelTabRoot = Obj("LevelTabs", tabRoot);
        tabs.LevelTabPrefab = EngineLoop.OutsideScene(LevelTabPrefab);
        tabs.arrowLeft = Sprite("ArrowLeft", tabRoot, "arrow_left");
        tabs.arrowRight = Sprite("ArrowRight", tabRoot, "arrow_right");
        // All three tweens go on the total star label's object.
        GameObject star = main.totalStar.gameObject;
        (tabs.totalStarTweenRotation, tabs.totalStarTweenScale, tabs.totalStarTweenColor) =
            (star.AddComponent<TweenRotation>(), star.AddComponent<TweenScale>(), star.AddComponent<TweenColor>());
        // Play's message goes to the tab handler, not to the main script.
        tabs.playButton = Button("ButtonPlay", root, tabs, "OnClickPlay").GetComponent<UIButton>();
        tabs.levelLockTip = Sprite("LockTip", root, "lock_tip").gameObject;
        // The lock text is a child of the lock tip, so both share the tip's object.
        tabs.levelLockText = Label("LockText", tabs.levelLockTip);

        DailyGiftHandler gift = Add<DailyGiftHandler>("DailyGift", popUp);
        main.dailyGiftHandler = gift;
        // The gift's panel is the handler's own object, the one placed under the pop-up root.
        gift.dailyGiftPanel = gift.gameObject;
        (gift.uiCamera_Main, gift.uiCamera_Tab, gift.uiCamera_PopUp) = (mainCamera, tabCamera, popUpCamera);
        gift.title = Label("GiftTitle", gift.gameObject);
        gift.cashText = Label("GiftCash", gift.gameObject);
        gift.coinText = Label("GiftCoin", gift.gameObject);
        // Seven day items, Day1 to Day7, are spaced 100 units apart: Day3 sits at x = 300.
        gift.dailyItems = Enumerable.Range(1, 7).Select(day =>
        {
            DailyItem item = Add<DailyItem>("Day" + day, gift.gameObject);
            item.transform.localPosition = new Vector3(day * 100, 0, 0);
            (item.day, item.icon, item.amount) = (Label("DayText", item.gameObject), Sprite("Icon", item.gameObject), Label("Amount", item.gameObject));
            return item;
        }).ToArray();
        gift.itemFocus = Sprite("Focus", gift.gameObject, "gift_focus");
        Button("ButtonReceive", gift.gameObject, gift, "OnButtonAwardReceived");

        // The mission handler comes from MissionPage under the pop-up root and is linked both ways
        // with the main script.
        MissionEventHandler missions = main.missionEventHandler = MissionPage(popUp, true);
        missions.gameLevelSelectMain = main;
        (missions.uiCamera_Main, missions.uiCamera_Tab, missions.uiCamera_PopUp) = (mainCamera, tabCamera, popUpCamera);
    }

    /// <summary>The level tab prefab: tab sprite, lock overlay, the tab message, drag camera and arrows.</summary>
    static GameObject LevelTabPrefab()
    {
        LevelTab tab = Add<LevelTab>("LevelTab");
        tab.tabSprite = tab.gameObject.AddComponent<UISprite>();
        tab.tabSprite.width = 160;
        tab.tabLocked = Sprite("Locked", tab.gameObject, "level_locked");
        // This message sets only its function name; the sub-level tile below also sets a target.
        tab.gameObject.AddComponent<UIButtonMessage>().functionName = "OnClickTab";
        tab.gameObject.AddComponent<UIDragCamera>();
        tab.gameObject.AddComponent<TabArrowHandler>();
        return tab.gameObject;
    }

    /// <summary>The sub-level tile prefab: title, score, map, focus mask, lock and three stars.</summary>
    static GameObject SubLevelTile(SubLevelHandler handler)
    {
        SubLevel tile = Add<SubLevel>("SubLevel");
        // The tile's click goes to the handler it was built for, as OnClickItem.
        UIButtonMessage message = tile.gameObject.AddComponent<UIButtonMessage>();
        (message.target, message.functionName) = (handler.gameObject, "OnClickItem");
        (tile.levelText, tile.scoreText, tile.scoreValue) = (Label("LevelText", tile.gameObject), Label("ScoreText", tile.gameObject), Label("ScoreValue", tile.gameObject));
        (tile.levelmap, tile.maskSprite, tile.lockSprite) = (Sprite("Map", tile.gameObject), Sprite("Mask", tile.gameObject, "mask"), Sprite("Lock", tile.gameObject, "lock"));
        // Three star sprites, Star1 to Star3, all use the "star" sprite.
        tile.starSprite = Enumerable.Range(1, 3).Select(n => Sprite("Star" + n, tile.gameObject, "star")).ToArray();
        return tile.gameObject;
    }
}
