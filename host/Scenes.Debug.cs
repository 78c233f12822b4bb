// The host's scene table: the developer test scenes, each named after its script.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>A model of the stage: a box collider, a renderer and a mesh, on a layer.</summary>
    static GameObject Model(string name, GameObject parent = null, int layer = 0)
    {
        GameObject go = Obj(name, parent);
        // Layer 0 is Unity's Default layer; only TestScriptGUI's enemy model passes another.
        go.layer = layer;
        go.AddComponent<BoxCollider>();
        go.AddComponent<MeshRenderer>();
        go.AddComponent<MeshFilter>().mesh = new Mesh { vertexCount = 1000 };
        return go;
    }

    static void ShowFps()
    {
        ShowFps show = Add<ShowFps>("ShowFps");
        // Both counters are turned on over a model that also carries an Animator.
        show.showFps = show.showVps = true;
        show.GO = Model("Model");
        show.GO.AddComponent<Animator>();
    }

    static void TestScriptGUI()
    {
        TestScriptGUI gui = Add<TestScriptGUI>("TestScriptGUI");
        GameObject stage = Obj("Stage");
        stage.AddComponent<ColliderTest>();
        stage.AddComponent<RenderTest>();
        Model("Building", stage);
        Model("Enemy", stage, LayerMask.NameToLayer("Enemy"));
        // Both test fields point at one stage, which holds the collider and render test scripts,
        // with a building and an enemy model under it.
        gui.colliderGO = gui.renderGO = stage;
    }

    static void objectInstantiate()
    {
        objectInstantiate spawner = Add<objectInstantiate>("objectInstantiate");
        // Built through EngineLoop.OutsideScene, like Prefabs.Grenade, so the box is kept out of
        // the scene as the spawner's template; its Rigidbody goes on that template.
        spawner.obj = EngineLoop.OutsideScene(() => Model("Box"));
        spawner.obj.AddComponent<Rigidbody>();
    }

    /// <summary>A character model placed in the scene: the player's model prefab, with no AI.</summary>
    static ModelBodyAnimator Character(string name)
    {
        // Registers the player prefabs on every call, then clones the player model, which
        // Prefabs.Player builds with no AI, and gives the clone the caller's name.
        Prefabs.RegisterPlayer();
        GameObject go = (GameObject)Object.Instantiate(Resources.Load("Prefab/npc/character_player"));
        go.name = name;
        return go.GetComponent<ModelBodyAnimator>();
    }

    static void KYTest()
    {
        KYTest test = Add<KYTest>("KYTest");
        // The Animator gets a controller reporting two layers before ModelAnimator is added beside
        // it.
        test.gameObject.AddComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController { layerCount = 2 };
        test.modelAnimator = test.gameObject.AddComponent<ModelAnimator>();
    }

    static void GUITest()
    {
        GUITest test = Add<GUITest>("GUITest");
        test.target = Obj("Target").transform;
        test.bodyScript = Character("Model");
        // The lowercase "prefab/weapons/" path matches the one RegisterPlayer uses; those weapons
        // carry only a fire sound, so each weapon found under the body gets a reload sound here.
        test.bodyScript.SetWeaponName("prefab/weapons/", "weapon_carbine", "weapon_service_pistol");
        foreach (ModelWeaponBase weapon in test.bodyScript.GetComponentsInChildren<ModelWeaponBase>())
            weapon.reloadSound = weapon.gameObject.AddComponent<AudioSource>();
    }

    static void TestLoadCharacterAnimator()
    {
        TestLoadCharacterAnimator test = Add<TestLoadCharacterAnimator>("TestLoadCharacterAnimator");
        test.saveCharacterObj = Character("Model").gameObject;
        test.isUseGUITest = true;
        test.target = Obj("Target").transform;
    }

    /// <summary>
    /// The house's actors: the soldiers' models (their weapons as the level has them) with no AI,
    /// since an actor plays its act where it stands and has no waypoint.
    /// </summary>
    static void TestHouse()
    {
        Prefabs.RegisterCharacters();
        // RegisterCharacters runs first for its weapon paths; each "character_" path is then
        // registered again with a body holding only the animators and hand dummies, without the
        // boxes, ModelHP and AI that Prefabs.Body and Model give.
        foreach (string name in LevelData.MODELLIST.Select(row => (string)row[0]).Where(n => n.StartsWith("character_")).Distinct())
            Resources.Register("Prefab/npc/" + name, () =>
            {
                GameObject go = Obj(name);
                go.AddComponent<Animator>();
                go.AddComponent<ModelAnimator>();
                ModelBodyAnimator body = go.AddComponent<ModelBodyAnimator>();
                body.rightDummyTF = Obj("Bip001 R Hand", go).transform;
                body.leftDummyTF = Obj("Bip001 L Hand", go).transform;
                return go;
            });
        Add<TestHouse>("TestHouse");
    }

    static void TestAimCtl()
    {
        MainCamera();
        TestAimCtl test = Add<TestAimCtl>("TestAimCtl");
        // WeaponsManager sits on the test's own object; its only stuff object is the player's
        // grenade, at index 0.
        test.weaponMgrScript = test.gameObject.AddComponent<WeaponsManager>();
        test.weaponMgrScript.GenerateStuffObject = new[] { Prefabs.Grenade() };
        // Only the Enemy layer's bit is set, matching the layer of the target built below.
        test.layerMask = 1 << LayerMask.NameToLayer("Enemy");
        UIRoot("UI Root", out GameObject root);
        test.aimCtrScript = Add<AimControl>("Aim", root);
        // The aim starts at the screen centre, with one "aim" sprite for each direction.
        test.aimCtrScript.aimPos = new Vector2(Screen.width / 2, Screen.height / 2);
        test.aimCtrScript.aimNguiUp = Sprite("AimUp", root, "aim");
        test.aimCtrScript.aimNguiDown = Sprite("AimDown", root, "aim");
        test.aimCtrScript.aimNguiRight = Sprite("AimRight", root, "aim");
        test.aimCtrScript.aimNguiLeft = Sprite("AimLeft", root, "aim");
        test.accuracyCtrScript = test.aimCtrScript.gameObject.AddComponent<AccuracyControl>();

        // An enemy as the level spawns it (a clone), its bloody body part holding hp of its own.
        ModelHP target = Add<ModelHP>("Target(Clone)");
        target.tag = "NPC";
        target.gameObject.layer = LayerMask.NameToLayer("Enemy");
        target.hp = 200000;
        GameObject body = Obj("Body", target.gameObject);
        body.tag = "Tag_Blood";
        body.layer = target.gameObject.layer;
        body.AddComponent<BoxCollider>().size = new Vector3(2, 2, 1);
        body.AddComponent<ModelHP>().hp = 200000;
        target.transform.position = new Vector3(0, 0, 10);
    }

    static void MainCamera() => Obj("Main Camera").AddComponent<Camera>().tag = "MainCamera";

    /// <summary>The level's waypoints, the camera they follow, and the detector that lists the ones in use.</summary>
    static void WaypointsSeen()
    {
        MainCamera();
        Waypoints();
        Add<WayPointColliderDetect>("WayPointColliderDetect");
    }

    static void TestScript()
    {
        WaypointsSeen();
        TestScript test = Add<TestScript>("TestScript");
        // Slot 0 of disable_AI_Type takes the AWAKE mode's value. The three point lists run in
        // parallel by index: point 1 pairs with true and "", point 2 with false and "".
        test.disable_AI_Type[0] = (int)EnemyAI_Type.AWAKE;
        test.disable_Point_ID_List = new[] { 1, 2 };
        test.disable_Point_ID_List_Flag1 = new[] { true, false };
        test.disable_Point_ID_List_Flag2 = new[] { "", "" };
    }

    static void TestWayPoint()
    {
        WaypointsSeen();
        UIRoot("UI Root", out GameObject root);
        // The waypoint count label sits under its own UI root.
        Add<TestWayPoint>("TestWayPoint").Text_WPC = Label("WayPointCount", root);
    }
}
