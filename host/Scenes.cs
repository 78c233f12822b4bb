// The host's scene table: for each scene name the game loads, the objects and scripts the editor's
// scene holds, with the scripts' inspector fields filled and each button wired to its handler.
// Each scene's builder beyond the logo lives in a file of its own (Scenes.NAME.cs).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Maps each scene name to its builder. The collection initializer adds the keys one by one, so
    /// a repeated name would throw when the class is first used.
    /// </summary>
    static readonly Dictionary<string, Action> table = new Dictionary<string, Action>
    {
        { "MainLogo", MainLogo },
        { "MainMenu", MainMenu },
        { "GameLevelSelect", GameLevelSelect },
        { "IAPStore", IAPStore },
        { "GunShop", GunShop },
        { "ShowFps", ShowFps },
        { "TestScriptGUI", TestScriptGUI },
        { "objectInstantiate", objectInstantiate },
        { "KYTest", KYTest },
        { "GUITest", GUITest },
        { "TestLoadCharacterAnimator", TestLoadCharacterAnimator },
        { "TestHouse", TestHouse },
        { "TestAimCtl", TestAimCtl },
        { "TestScript", TestScript },
        { "TestWayPoint", TestWayPoint },
    };

    static Scenes()
    {
        // Each level name from every list in LevelResourceLoader.levelNames gets the shared Level
        // builder unless the table already has it. The field initializer above has run before this
        // body, so the hand-written entries win, and a name listed twice is just set again.
        foreach (string level in LevelResourceLoader.levelNames.SelectMany(names => names))
            if (!table.ContainsKey(level)) table[level] = Level;
    }

    /// <summary>
    /// A fresh copy of the keys on each read, in the dictionary's enumeration order.
    /// </summary>
    public static string[] Names => table.Keys.ToArray();

    public static bool Build(string name)
    {
        // An unknown name returns false with nothing created; otherwise Common runs before the
        // scene's builder, so the shared object exists first.
        if (!table.TryGetValue(name, out Action build)) return false;
        Common();
        build();
        return true;
    }

    //====================
    //  Building blocks
    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        // A null parent, or a destroyed one, which Unity also reads as false, leaves the object at
        // the scene root.
        if (parent) go.transform.parent = parent.transform;
        // Children added later under an inactive object are inactive in the hierarchy too, so the
        // whole subtree starts hidden.
        if (!active) go.SetActive(false);
        return go;
    }

    /// <summary>
    /// The component is added after SetActive, so on an inactive object Unity holds back its Awake
    /// until the object is activated.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component =>
        Obj(name, parent, active).AddComponent<T>();

    static UILabel Label(string name, GameObject parent, string text = "")
    {
        UILabel label = Add<UILabel>(name, parent);
        label.text = text;
        return label;
    }

    static UISprite Sprite(string name, GameObject parent, string spriteName = "")
    {
        UISprite sprite = Add<UISprite>(name, parent);
        sprite.spriteName = spriteName;
        return sprite;
    }

    /// <summary>A button that sends function to target's object when tapped.</summary>
    static GameObject Button(string name, GameObject parent, Component target, string function)
    {
        GameObject go = Obj(name, parent);
        go.AddComponent<UIButton>();
        // The message targets the handler's whole GameObject and names the function as a string,
        // so a misspelled name is not caught when the scene is built.
        UIButtonMessage message = go.AddComponent<UIButtonMessage>();
        message.target = target.gameObject;
        message.functionName = function;
        return go;
    }

    static UICamera UIRoot(string name, out GameObject root, bool cameraOn = true)
    {
        root = Obj(name);
        UICamera camera = Add<UICamera>("Camera", root);
        // With cameraOn false the UICamera starts disabled, as on the logo scene's popup root.
        camera.enabled = cameraOn;
        return camera;
    }

    /// <summary>The mission page (level select and the level's result): cards, money, Back; active: shown at load.</summary>
    static MissionEventHandler MissionPage(GameObject parent, bool active)
    {
        GameObject page = Obj("MissionPage", parent, active);
        MissionEventHandler missions = Add<MissionEventHandler>("MissionEventHandler", page);
        missions.missionEventGameObj = page;
        missions.cashText = Label("MissionCash", page);
        missions.coinText = Label("MissionCoin", page);
        // Range(1, 3) makes cards 1, 2 and 3; ToArray builds all three now, in that order.
        missions.missionEventItemObject = Enumerable.Range(1, 3).Select(n => MissionCard(page, missions, n)).ToArray();
        Button("ButtonMissionBack", page, missions, "OnButtonBack");
        return missions;
    }

    static GameObject MissionCard(GameObject page, MissionEventHandler handler, int row)
    {
        MissionEventItem card = Add<MissionEventItem>("Mission" + row, page);
        // The cards stack downward 120 units apart: row 1 at y -120, row 3 at y -360.
        card.transform.localPosition = new Vector3(0, -120 * row, 0);
        // The TweenPosition is added disabled, so the card stays put until something enables it.
        card.gameObject.AddComponent<TweenPosition>().enabled = false;
        (card.description, card.icon, card.value) = (Label("Description", card.gameObject), Sprite("Icon", card.gameObject), Label("Progress", card.gameObject));
        (card.progressbar_bg, card.progressbar_base) = (Sprite("ProgressBg", card.gameObject, "bar_bg"), Sprite("ProgressBar", card.gameObject, "bar"));
        (card.awardIcon, card.awardValue) = (Sprite("AwardIcon", card.gameObject), Label("Award", card.gameObject));
        // The claim button sends to the mission handler, not to the card.
        card.button = Button("ButtonClaim" + row, card.gameObject, handler, "OnButtonAwardReceived").GetComponent<UIButton>();
        (card.targetColor, card.targetValueColor, card.currentValueColor) = (Color.yellow, Color.green, Color.white);
        return card.gameObject;
    }

    /// <summary>The object every scene holds: ConstInstance with its loader, sign-in and billing listeners, IAPData and sounds.</summary>
    static void Common()
    {
        // When ConstInstance.instance is already a live object, nothing is added, so the shared
        // object is made once even though Build calls this for every scene.
        if (ConstInstance.instance) return;
        GameObject go = Obj("ConstInstance");
        ConstInstance constInstance = go.AddComponent<ConstInstance>();
        constInstance.levelLoadFade = go.AddComponent<LevelLoadFade>();
        go.AddComponent<MyGPGSEventListener>();
        go.AddComponent<MyGoogleIABEventListener>();
        go.AddComponent<MyAmazonIAPEventListener>();
        Add<IAPData>("IAPData", go);
        // One AudioSource child per SoundIdx name except Max, in the order Enum.GetNames returns
        // them, each named "Sound " plus the name.
        constInstance.soundList = Enum.GetNames(typeof(SoundIdx)).Where(n => n != "Max")
            .Select(n => Add<AudioSource>("Sound " + n, go)).ToArray();
    }

    //====================
    //  Scenes
    static void MainLogo()
    {
        MainLogoHandler handler = Add<MainLogoHandler>("MainLogoHandler");
        // Two UI roots: the main one holds the mask, logos and title, and the popup root's camera
        // starts off and its confirm page starts hidden.
        handler.uiCamera_Main = UIRoot("UI Root", out GameObject root);
        handler.uiMask = Sprite("Mask", root, "black");
        handler.uiMask.color = Color.black;
        handler.logo3rdGameObject = Sprite("Logo3rd", root, "logo_3rd").gameObject;
        handler.logoGameObject = Sprite("Logo", root, "logo").gameObject;
        handler.titleGameObject = Sprite("Title", root, "title").gameObject;
        // The version label and continue sprite are children of the title, so they show and hide
        // with it.
        handler.versionText = Label("Version", handler.titleGameObject);
        handler.continueSprite = Sprite("Continue", handler.titleGameObject, "touch_to_continue");
        handler.audioGameObject = Add<AudioSource>("Audio", root).gameObject;

        handler.uiCamera_PopUp = UIRoot("UI Root PopUp", out GameObject popUp, false);
        handler.ConfirmPage = Obj("ConfirmPage", popUp, false);
        handler.ConfirmTitle = Label("ConfirmTitle", handler.ConfirmPage);
        handler.ConfirmInfo = Label("ConfirmInfo", handler.ConfirmPage);
        Button("ButtonEnable", handler.ConfirmPage, handler, "OnButtonEnable");
        Button("ButtonCancel", handler.ConfirmPage, handler, "OnButtonCancel");
    }
}
