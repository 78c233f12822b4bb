// The host's scene table: the "Level" scene (each level scene LevelResourceLoader names). The camera
// (MainCamera) holds GameControl (the enemies' target, tagged Player) with the weapons manager and
// the input; the HUD (crosshair, weapon buttons, HP, ammo, wave), the mission tips, the help, the
// pause menu, the revive prompt, the tutorial and the result panel with its store and pop-ups; the music; the waypoints
// (tag "WayPoint") where the enemies come in and the attack areas they shoot from.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>A level scene the start command may not open: the save has it locked (the level select's rule; the training level is always open).</summary>
    public static bool Locked(string scene)
    {
        (int main, int sub) = LevelIndex(scene);
        // Only a scene in a group after the first can be locked. main is 0 for the first group of
        // levelNames and -1 for a scene in none, and neither passes main > 0, so canPlay is never
        // asked about them. A scene at levelNames[2][1] returns !canPlay(2, 1).
        return main > 0 && !LevelTabHandler.canPlay(main, sub);
    }

    /// <summary>The level (main, sub) of a level scene's name; main is -1 for any other scene.</summary>
    static (int, int) LevelIndex(string scene)
    {
        // levelNames is an array of name arrays, one per main level. FindIndex takes the first
        // group whose array holds the name (LINQ Contains), or -1 when none does, so a name listed
        // twice counts for its first group only.
        int main = System.Array.FindIndex(LevelResourceLoader.levelNames, names => names.Contains(scene));
        // The sub index is the name's place inside that group, and is set to -1 when main is -1
        // because levelNames[-1] would throw. A name at levelNames[1][3] gives (1, 3); any other
        // scene gives (-1, -1).
        return (main, main < 0 ? -1 : System.Array.IndexOf(LevelResourceLoader.levelNames[main], scene));
    }

    /// <summary>
    /// Builds the level scene in an order its steps rely on: the character, player, animal and item
    /// prefabs are registered first, the camera is tagged before ModePoints looks it up, and the
    /// common waypoints exist before SpecialPoints searches for them.
    /// </summary>
    static void Level()
    {
        Prefabs.RegisterCharacters();
        Prefabs.RegisterPlayer();
        Prefabs.RegisterAnimals();
        Prefabs.RegisterItems();
        // A level started by name (not from level select) plays that level's row.
        (int main, int sub) = LevelIndex(Application.loadedLevelName);
        // This comes before the three LevelData.getLevelData calls below; a scene not in
        // levelNames stores (-1, -1).
        ConstInstance.setLevelIndex(new Vector2(main, sub));

        GameObject camera = Obj("Main Camera");
        // ModePoints finds the camera with FindWithTag("MainCamera") to add the scrolling of a
        // moving level, so the tag must be set before that call.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        GameControl control = Add<GameControl>("GameControl", camera);
        // GameControl lives on the camera object itself. That object is tagged Player and put on
        // the Player layer with a 1×2×1 box collider, giving the player a body at the camera.
        control.tag = "Player";
        control.gameObject.layer = LayerMask.NameToLayer("Player");
        control.gameObject.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
        control.showStageLevelDummy = control.transform;
        control.showStageLevelObject = new GameObject[0];
        // The weapons manager and input sit on the same object as GameControl. Input and control
        // hold each other, and the grenade is the weapons manager's only generated object.
        WeaponsManager weapons = control.gameObject.AddComponent<WeaponsManager>();
        weapons.GenerateStuffObject = new[] { Prefabs.Grenade() };
        InputControl input = control.inputControlScript = control.gameObject.AddComponent<InputControl>();
        input.gameControl = control;
        input.weaponMgrScript = weapons;
        // One LookAtControl, a child of the camera, is shared by GameControl and the input; its
        // dummy is another child of the camera.
        control.lookAtDummyScript = input.lookAtCtrScript = Add<LookAtControl>("LookAtControl", camera);
        control.lookAtDummyScript.dummy = Obj("LookAtDummy", camera).transform;
        // The music component and the AudioSource it is given are two separate objects at the
        // root.
        Add<MusicObject>("Music").audioSource = Add<AudioSource>("MusicSource");
        // Runs after the camera is tagged and GameControl exists, since a VIP row stores its VIP
        // in control.ai_VIP.
        ModePoints(LevelData.getLevelData(), control);

        UICamera uiCamera = UIRoot("UI Root", out GameObject root);
        control.gamePanel = Add<UIPanel>("GamePanel", root);
        GameObject hud = control.gamePanel.gameObject;
        control.gui_hpText = Label("HP", hud);
        control.gui_waveText = Label("Wave", hud);
        // Five mode labels and five mode icons, indexed 0 to 4 and named ModeText0 to ModeText4
        // and ModeIcon0 to ModeIcon4.
        control.gui_gameModeText2 = Enumerable.Range(0, 5).Select(i => Label("ModeText" + i, hud)).ToArray();
        control.gui_gameModeTexture2 = Enumerable.Range(0, 5).Select(i => Sprite("ModeIcon" + i, hud)).ToArray();
        // Every level gets the hidden hurt number label on the HUD here; the range targets are
        // placed only for a Training row.
        Range(LevelData.getLevelData(), control, hud);
        // The fail mask hangs on the UI root, not on the HUD panel, and starts inactive.
        control.gui_failMask = Sprite("FailMask", root, "fail_mask").gameObject;
        control.gui_failMask.SetActive(false);
        input.bulletText = Label("Ammo", hud);
        input.aimCtrScript = Add<AimControl>("Aim", hud);
        input.aimCtrScript.aimNguiUp = Sprite("AimUp", hud, "aim");
        input.aimCtrScript.aimNguiDown = Sprite("AimDown", hud, "aim");
        input.aimCtrScript.aimNguiRight = Sprite("AimRight", hud, "aim");
        input.aimCtrScript.aimNguiLeft = Sprite("AimLeft", hud, "aim");
        input.accuracyCtrScript = input.aimCtrScript.gameObject.AddComponent<AccuracyControl>();
        // Seven slots with empty names at indices 3 and 5. Those become null entries, so each
        // button keeps its index in weaponButton: fire 0, reload 1, weapon 2, grenade 4, skill 6.
        // Sprite names are the lower-cased button name, e.g. "ButtonFire" gives "buttonfire".
        string[] buttons = { "ButtonFire", "ButtonReload", "ButtonWeapon", "", "ButtonGrenade", "", "ButtonSkill" };
        input.weaponButton = buttons.Select(b => b == "" ? null : Sprite(b, hud, b.ToLower()).gameObject).ToArray();
        // The Where filter uses Unity's bool conversion of an object reference to skip the two
        // null slots, so five of the seven get a UIButton.
        foreach (GameObject b in input.weaponButton.Where(b => b)) b.AddComponent<UIButton>();

        // The pause handler's own object serves as its pause panel, and the HUD is passed as its
        // game panel.
        GamePauseHandler pause = control.gamePauseHandler = Add<GamePauseHandler>("PausePanel", root, false);
        pause.gameControl = control;
        pause.gamePanel = hud;
        pause.pausePanel = pause.gameObject;
        // Pause sits on the HUD while resume and exit sit on the pause panel; all three go to the
        // pause handler.
        Button("ButtonPause", hud, pause, "OnButtonPause");
        Button("ButtonResume", pause.pausePanel, pause, "OnButtonResume");
        Button("ButtonExit", pause.pausePanel, pause, "OnButtonExit");

        // The tips handler sits on the root, while its panel with the stage and mission labels is
        // a separate child object.
        MissionTipsHandler tips = control.missionTipsHandler = Add<MissionTipsHandler>("MissionTips", root);
        tips.missionTipsPanel = Obj("MissionTipsPanel", root, false);
        tips.stageText = Label("MissionStage", tips.missionTipsPanel);
        tips.missionText = Label("MissionText", tips.missionTipsPanel);

        GameHelpHandler help = control.helpHandler = Add<GameHelpHandler>("GameHelp", root);
        help.gameControl = control;
        help.gameHelpPanel = Obj("GameHelpPanel", root, false);
        help.continueSprite = Sprite("HelpContinue", help.gameHelpPanel, "touch_to_continue");

        GameReviveHandler revive = control.gameReviveHandler = Add<GameReviveHandler>("ReviveHandler", root);
        revive.uiPanel = Obj("RevivePanel", root, false);
        revive.timeBar_bg = Sprite("ReviveTimeBg", revive.uiPanel, "bar_bg");
        revive.timeBar_value = Sprite("ReviveTime", revive.uiPanel, "bar");
        revive.revive_Cost = Label("ReviveCost", revive.uiPanel);
        revive.own_Coin = Label("ReviveCoin", revive.uiPanel);
        revive.revive_Info = Label("ReviveInfo", revive.uiPanel);
        // The revive panel's bar and labels belong to the revive handler, but its two buttons send
        // their message to GameControl.
        Button("ButtonRevive", revive.uiPanel, control, "OnButtonRevive");
        Button("ButtonReviveSkip", revive.uiPanel, control, "OnButtonReviveSkip");

        // Both receive the game's UICamera. The teach handler keeps it as uiCamera_Game, and the
        // result panel hands it to its unlock, trial and rating handlers.
        Teach(control, root, uiCamera);
        ResultPanel(control, root, uiCamera);
        // Waypoints must run before SpecialPoints. In a scene named in LiftScenes, SpecialPoints
        // finds the "WayPoints" object by name and rewrites its points' NPC types, and Find would
        // return null without it.
        Waypoints();
        AnimalWaypoints();
        SpecialPoints(LevelData.getLevelData());
    }

    /// <summary>
    /// The tutorial's overlay on its own camera: the hint, the drag area and a focus ring (one a
    /// screen size) that presses the weapon button under it.
    /// </summary>
    static void Teach(GameControl control, GameObject root, UICamera camera)
    {
        // The handler sits on the game root, but its panel is on TeachRoot, a separate UI root
        // whose camera is held as uiCamera_Teach.
        GameTeachHandler teach = control.gameTeachHandler = Add<GameTeachHandler>("GameTeach", root);
        teach.gameControl = control;
        teach.uiCamera_Game = camera;
        teach.uiCamera_Teach = UIRoot("TeachRoot", out GameObject teachRoot, false);
        teach.teachPanel = Obj("TeachPanel", teachRoot, false);
        teach.teachInfoFrame = Obj("TeachInfoFrame", teach.teachPanel);
        teach.teachInfo = Label("TeachInfo", teach.teachInfoFrame);
        // Slot 0 of FocusType and teachFocus is the drag focus; the loop below fills slots 0 to 2
        // of the button focus arrays.
        teach.FocusType[0] = Obj("TeachDragFocus", teach.teachPanel);
        teach.teachFocus[0] = Sprite("TeachDragArea", teach.FocusType[0], "teach_drag").gameObject;
        for (int size = 0; size < 3; size++)
        {
            // Each of the three sizes has its own holder object and a button inside it, and all
            // three send OnTeachClick to the teach handler.
            teach.ButtonFocusSizeObj[size] = Obj("TeachButtonFocus" + size, teach.teachPanel, false);
            teach.FocusSizeObj[size] = Button("TeachButton" + size, teach.ButtonFocusSizeObj[size], teach, "OnTeachClick");
        }
    }

    static void ResultPanel(GameControl control, GameObject root, UICamera camera)
    {
        // The result handler is added to the result panel's own object, so resultPanel and the
        // handler share one object.
        UIPanel resultPanel = Add<UIPanel>("ResultPanel", root, false);
        GameResultHandler result = control.gameResultHandler = resultPanel.gameObject.AddComponent<GameResultHandler>();
        result.gameControl = control;
        GameObject panel = (result.resultPanel = resultPanel).gameObject;
        result.StageName = Sprite("StageName", panel, "result_font_stage");
        result.StageNameText = Label("StageNameText", panel);
        // The value arrays take a prefix of these rows. Value1Text has all eight, Value2Text the
        // first six (Cash to Casualties) and Value3Text the first three (Cash, Kills, Accuracy).
        // Sprite names are lower-cased, e.g. "result_font_cash".
        string[] rows = { "Cash", "Kills", "Accuracy", "Shots", "HP", "Casualties", "Best", "Total" };
        result.ArgText = rows.Select(r => Sprite("Arg" + r, panel, "result_font_" + r.ToLower())).ToArray();
        result.Value1Text = rows.Select(r => Label("Score" + r, panel)).ToArray();
        result.Value2Text = rows.Take(6).Select(r => Label("Value" + r, panel)).ToArray();
        result.Value3Text = rows.Take(3).Select(r => Label("Bonus" + r, panel)).ToArray();
        // Three stars, Star1 to Star3, each with scale and rotation tweens, start hidden.
        result.Stars = Enumerable.Range(1, 3).Select(i => Sprite("Star" + i, panel, "star")).ToArray();
        foreach (UISprite star in result.Stars)
        {
            star.gameObject.AddComponent<TweenScale>();
            star.gameObject.AddComponent<TweenRotation>();
            star.gameObject.SetActive(false);
        }
        // starParticalObject holds three per-star objects and starParticleObject is a single
        // object; they are different fields.
        result.starParticalObject = Enumerable.Range(1, 3).Select(i => Obj("StarParticle" + i, panel)).ToArray();
        result.starAnimatingObject = Obj("StarAnimating", panel);
        result.starParticleObject = Obj("StarParticles", panel);
        result.cashAnimatingObject = Obj("CashAnimating", panel, false);
        result.cashAnimatingObject.AddComponent<TweenScale>();
        result.cashAnimatingObject.AddComponent<TweenRotation>();
        result.cashAnimatingObject.AddComponent<AudioDynamicObjectOnStart>();
        result.bootyItem1 = Sprite("Booty1", panel);
        result.bootyText1 = Label("BootyText1", panel);
        result.bootyItem2 = Sprite("Booty2", panel);
        result.bootyText2 = Label("BootyText2", panel);
        // BuyAmmoButton and PlayNextButton store the UIButton, while missionButton and shopButton
        // store the GameObject. The alerts below are children of their buttons.
        result.BuyAmmoButton = Button("ButtonBuyAmmo", panel, result, "OnClickBuy").GetComponent<UIButton>();
        result.PlayNextButton = Button("ButtonNext", panel, result, "OnClickPlay").GetComponent<UIButton>();
        GameObject retry = Button("ButtonRetry", panel, result, "OnClickRetry");
        Button("ButtonLevelSelect", panel, result, "openLevelSelect");
        result.missionButton = Button("ButtonMission", panel, result, "openDailyGift");
        result.shopButton = Button("ButtonShop", panel, result, "openStore");
        // teachLuckButton collects the UIButtons of next, retry and shop, in that order.
        result.teachLuckButton = new[] { result.PlayNextButton, retry.GetComponent<UIButton>(), result.shopButton.GetComponent<UIButton>() };
        result.missionEventAlert = Sprite("MissionAlert", result.missionButton, "alert").gameObject;
        result.shopAlert = Sprite("ShopAlert", result.shopButton, "alert").gameObject;
        result.bulletAlert = Sprite("BulletAlert", result.BuyAmmoButton.gameObject, "alert").gameObject;
        // The in-result store is a separate object on the root, and a UIPanel added to it becomes
        // storePanel.
        GameStoreHandler store = result.gameStoreHandler = Add<GameStoreHandler>("GameStorePanel", root, false);
        store.storePanel = store.gameObject.AddComponent<UIPanel>();
        store.board_Cash = Label("StoreCash", store.gameObject);
        store.freeAmmoButton = Button("ButtonFreeAmmo", store.gameObject, store, "OnClickFreeAmmo").GetComponent<UIButton>();
        store.gameControl = control;
        store.gameResultHandler = result;
        // Three ammo slots, GameStoreScripts[0] to [2]; each slot's buy button sends
        // OnClickBuyAmmo to the store handler, not to the slot.
        for (int slot = 0; slot < 3; slot++)
        {
            GunShopSubInfo ammo = store.GameStoreScripts[slot] = Add<GunShopSubInfo>("StoreAmmo" + slot, store.gameObject);
            ammo.ammoText = Label("StoreAmmoText" + slot, ammo.gameObject);
            ammo.costText = Label("StoreAmmoCost" + slot, ammo.gameObject);
            ammo.buyButton = Button("ButtonStoreBuyAmmo" + slot, ammo.gameObject, store, "OnClickBuyAmmo").GetComponent<UIButton>();
        }
        // The back button's message name is "OnClikBack" as written; the play button's UIButton is
        // kept as nextButton.
        Button("ButtonStoreBack", store.gameObject, store, "OnClikBack");
        store.nextButton = Button("ButtonStorePlay", store.gameObject, store, "OnClickPlay").GetComponent<UIButton>();
        // The mission page gets a reference back to the result handler once it is built.
        result.missionEventHandler = MissionPage(root, false);
        result.missionEventHandler.gameResultHandler = result;

        GameUnlockHandler unlock = result.gameUnlockHandler = Add<GameUnlockHandler>("UnlockPanel", root, false);
        unlock.unlockPanel = unlock.gameObject;
        unlock.resultCamera = camera;
        unlock.unlockInfo = Label("UnlockInfo", unlock.unlockPanel);
        // The trial panel sits on its own UI root, and its handler holds both the result camera
        // and that root's trial camera.
        UICamera trialCamera = UIRoot("TrialRoot", out GameObject trialRoot, false);
        GameTrialHandler trial = result.gameTrialHandler = Add<GameTrialHandler>("TrialPanel", trialRoot, false);
        trial.resultCamera = camera;
        trial.trialCamera = trialCamera;
        trial.trialPanel = trial.gameObject;
        trial.trialCost = Label("TrialCost", trial.trialPanel);
        trial.own_Coin = Label("TrialCoin", trial.trialPanel);
        trial.trialInfo = Label("TrialInfo", trial.trialPanel);
        Button("ButtonTrialBuy", trial.trialPanel, trial, "onTrialKitButtonOK");
        Button("ButtonTrialCancel", trial.trialPanel, trial, "onTrialKitButtonCancel");
        // The rating root's camera is not kept; the rating handler only gets the result camera.
        UIRoot("RatingRoot", out GameObject ratingRoot);
        GameRatingHandler rating = result.gameRatingHandler = Add<GameRatingHandler>("RatingPanel", ratingRoot, false);
        rating.ratingPanel = rating.gameObject;
        rating.resultCamera = camera;
        Button("ButtonRate", rating.ratingPanel, rating, "OnButtonRate");
        Button("ButtonLater", rating.ratingPanel, rating, "OnButtonLater");
        Button("ButtonNever", rating.ratingPanel, rating, "OnButtonNever");
    }

    /// <summary>A waypoint as the editor's scene names it ("0000-0_": point id, step), tagged and followed by the camera.</summary>
    static EnemyWayPoint WayPoint(GameObject parent, int id, int step, int npcTypes, int aiTypes, Vector3 position)
    {
        // The name pads id to four digits and adds the step, e.g. id 5, step 1 gives "0005-1_".
        EnemyWayPoint point = Add<EnemyWayPoint>(string.Format("{0:0000}-{1}_", id, step), parent);
        point.gameObject.tag = "WayPoint";
        point.gameObject.AddComponent<FollowCamera>();
        point.pointID = id;
        point.stepID = step;
        point.note = "";
        point.flags_NpcType = npcTypes;
        point.flags_AI_Type = aiTypes;
        point.transform.position = position;
        return point;
    }

    /// <summary>
    /// Four entry points in front of the player, each with the point the enemy moves to, for the
    /// level's short and middle range soldiers rising from cover; the attack areas cover them and the
    /// snipers' and grenadiers' cover further back (z 28-29).
    /// </summary>
    static void Waypoints()
    {
        GameObject points = Obj("WayPoints");
        for (int id = 0; id < 4; id++)
            for (int step = 0; step < 2; step++)
            {
                // x = -6 + 4·id gives -6, -2, 2 and 6 for ids 0 to 3; z is 20 at step 0 and 21 at
                // step 1.
                WayPoint(points, id, step, (int)(NPC_TYPE.SHORT | NPC_TYPE.MIDDLE), (int)EnemyAI_Type.AWAKE, new Vector3(-6 + id * 4, 0, 20 + step));
            }
        foreach (bool left in new[] { true, false })
        {
            // Two trigger areas, the left at x -4 and the right at x 4, both at y 1 and z 24.
            AttackColliderDetect area = Add<AttackColliderDetect>(left ? "AttackAreaL" : "AttackAreaR", points);
            area.isLeft = left;
            BoxCollider box = area.gameObject.AddComponent<BoxCollider>();
            box.isTrigger = true;
            // With centre z 24 and depth 14, each box spans z 17 to 31, taking in the entry points
            // (z 20-21) and the far cover (z 28-29). In x, the left spans -9 to 1 and the right -1
            // to 9, so they overlap between -1 and 1.
            box.size = new Vector3(10, 6, 14);
            area.transform.position = new Vector3(left ? -4 : 4, 1, 24);
        }
    }
}
