// The host's scene table: the "MainMenu" scene, its main page and the pages it opens (options,
// achievements, help with its gift code, rating), each page's handler on the panel it shows.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Builds the menu scene: a MainMenuHandler at the top level, then under one UI root the main
    /// panel and four panels created inactive (options, achievements, help, rating). Each panel's
    /// handler is stored on the menu and points back to it through mainMenuHandler, and every
    /// button reaches its handler by a function name sent through UIButtonMessage.
    /// </summary>
    static void MainMenu()
    {
        MainMenuHandler menu = Add<MainMenuHandler>("MainMenuHandler");
        UIRoot("UI Root", out GameObject root);
        menu.mainPanel = Obj("MainPanel", root);
        // One string names both the button object and the function it sends: "Play" gives
        // ButtonPlay calling OnButtonPlay on the menu, so each name here has to match a method on
        // the menu's object.
        foreach (string page in new[] { "Play", "GunShop", "Store", "Option", "Achievement", "Help", "Rating", "Exit" })
            Button("Button" + page, menu.mainPanel, menu, "OnButton" + page);
        menu.exitPage = Obj("ExitPage", menu.mainPanel);
        menu.exitInfo = Label("ExitInfo", menu.exitPage);
        // The OK and Cancel labels are children of their buttons, so exitOK and exitCancel hold
        // the labels, not the buttons.
        menu.exitOK = Label("ExitOK", Button("ButtonExitOK", menu.exitPage, menu, "OnButtonExitOK"));
        menu.exitCancel = Label("ExitCancel", Button("ButtonExitCancel", menu.exitPage, menu, "OnButtonExitCancel"));

        // Created inactive, with the panel object serving as its own optionPanel, so the page is
        // hidden at load.
        OptionHandler option = menu.optionHandler = Add<OptionHandler>("OptionPanel", root, false);
        option.optionPanel = option.gameObject;
        option.mainMenuHandler = menu;
        foreach (GameSetting setting in new[] { GameSetting.ControlMode, GameSetting.TouchSensitivity, GameSetting.SoundVolume, GameSetting.EffectLevel, GameSetting.MusicVolume })
        {
            // settingValue is indexed by each setting's enum value, so it must be long enough for
            // the largest of these five. The Up and Down buttons are children of the value label,
            // named e.g. SoundVolumeUp. Every setting sends the same OnButtonUp or OnButtonDown,
            // so only the button names and their parent label tell them apart.
            UILabel value = option.settingValue[(int)setting] = Label(setting.ToString(), option.gameObject);
            Button(setting + "Up", value.gameObject, option, "OnButtonUp");
            Button(setting + "Down", value.gameObject, option, "OnButtonDown");
        }
        Button("ButtonBack", option.gameObject, option, "OnButtonBack");

        AchievementHandler achievement = menu.achievementHandler = Add<AchievementHandler>("AchievementPanel", root, false);
        // Unlike the option page, this handler's panel reference is a UIPanel component added to
        // its object rather than the object itself.
        achievement.achievementPanel = achievement.gameObject.AddComponent<UIPanel>();
        achievement.mainMenuHandler = menu;
        achievement.cashText = Label("Cash", achievement.gameObject);
        achievement.coinText = Label("Coin", achievement.gameObject);
        achievement.achievement = Button("ButtonAchievements", achievement.gameObject, achievement, "OnButtonAchievements").GetComponent<UIButton>();
        Button("ButtonLeaderboards", achievement.gameObject, achievement, "OnButtonLeaderboards");
        Button("ButtonBack", achievement.gameObject, achievement, "OnButtonBack");
        achievement.uiTable = Add<UITable>("Table", achievement.gameObject);
        // The row template is built apart from the table, with its award buttons aimed at this
        // handler.
        achievement.achievementItemPrefab = AchievementItemPrefab(achievement);

        HelpHandler help = menu.helpHandler = Add<HelpHandler>("HelpPanel", root, false);
        help.helpPanel = help.gameObject.AddComponent<UIPanel>();
        help.mainMenuHandler = menu;
        help.tabHandler = Add<TabHandler>("Tabs", help.gameObject);
        string[] tabs = { "Control", "Items", "Credits" };
        // Tabs and pages come from the same array, so tabs[i] and pages[i] pair by index: 0
        // Control, 1 Items, 2 Credits, the indices the lines below fill.
        help.tabHandler.tabs = System.Array.ConvertAll(tabs, tab => Button("Tab" + tab, help.tabHandler.gameObject, help.tabHandler, "OnClickTab"));
        help.tabHandler.pages = System.Array.ConvertAll(tabs, tab => Obj("Page" + tab, help.gameObject));
        Sprite("ControlGuide", help.tabHandler.pages[0], "help_control");
        // Six help items on the Items page, item_id 0 to 5, each with its own icon, name and
        // description.
        for (int i = 0; i < 6; i++)
        {
            HelpItemHandler item = Add<HelpItemHandler>("HelpItem" + i, help.tabHandler.pages[1]);
            item.item_id = i;
            item.item_icon = Sprite("Icon", item.gameObject);
            item.item_name = Label("Name", item.gameObject);
            item.item_description = Label("Description", item.gameObject);
        }
        help.aboutString = Label("About", help.tabHandler.pages[2], "Support: " + ConstInstance.webURL[(int)URL_TYPE.EMail]);
        help.mailButton = Button("ButtonMail", help.tabHandler.pages[2], help, "OnButtonMail").GetComponent<UIButton>();
        help.eventButton = Button("ButtonEvent", help.gameObject, help, "OnButtonEvent").GetComponent<UIButton>();
        // The gift-code page starts hidden; its result label starts with the GameReward_Input
        // string from LevelData.
        help.eventPage = Obj("EventPage", help.gameObject, false);
        help.uiInput = Add<UIInput>("CodeInput", help.eventPage);
        help.resultText = Label("ResultText", help.eventPage, LevelData.getString((int)CommonStringID.GameReward_Input));
        Button("ButtonEventGet", help.eventPage, help, "OnButtonEventGet");
        Button("ButtonCancelEvent", help.eventPage, help, "OnButtonCancelEvent");
        help.fixButton = Button("ButtonFix", help.gameObject, help, "OnButtonFix").GetComponent<UIButton>();
        Button("ButtonBack", help.gameObject, help, "OnButtonBack");

        // Three buttons on a panel hidden at load, sending OnButtonRate, OnButtonLater and
        // OnButtonNever.
        GameRatingHandler rating = menu.gameRatingHandler = Add<GameRatingHandler>("RatingPanel", root, false);
        rating.ratingPanel = rating.gameObject;
        rating.mainMenuHandler = menu;
        foreach (string answer in new[] { "Rate", "Later", "Never" })
            Button("Button" + answer, rating.gameObject, rating, "OnButton" + answer);
    }

    /// <summary>The achievement row prefab: its reward button a direct child, sending to the page.</summary>
    static GameObject AchievementItemPrefab(AchievementHandler page)
    {
        // No parent and inactive: the template sits at the scene root, stays hidden, and its
        // scripts get no Awake until it is activated.
        AchievementItem item = Add<AchievementItem>("AchievementItem", null, false);
        GameObject go = item.gameObject;
        item.achievementName = Label("Name", go);
        item.description = Label("Description", go);
        item.icon = Sprite("Icon", go);
        item.icon_type = Sprite("IconType", go);
        item.progressbar_bg = Sprite("ProgressBg", go, "progress_bg");
        item.progressbar_base = Sprite("Progress", go, "progress");
        item.value = Label("Value", go);
        item.awardName = Label("AwardName", go);
        item.awardIcon = Sprite("AwardIcon", go, "coin");
        item.awardValue = Label("AwardValue", go);
        // The award button sends to the achievement page rather than to this row.
        item.button = Button("ButtonAward", go, page, "OnButtonAwardReceived").GetComponent<UIButton>();
        item.complete = Label("Complete", go);
        // Target and current values get fixed colors, yellow and green.
        item.targetValueColor = Color.yellow;
        item.currentValueColor = Color.green;
        return go;
    }
}
