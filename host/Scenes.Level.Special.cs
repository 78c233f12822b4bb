// The level scene, continued: the special enemies' ways and models. A lift (EnemyAI_Type.LIFT and
// the shield's LIFT flag) is a point under cover (step 0), the point the enemy rises to (1) and the
// dodge point it ducks to between its rounds (2); AI_ENEMY_LIFT comes up, fires, ducks, comes up
// again and at last sinks to step 0 and leaves. The lift soldier, the kidnapper, the shield soldier
// and the motorcycle (whose way runs in from the side, so it drives in, across and out) come up
// on lifts; a tower (AI_ENEMY_AWAKE) fires from its place. In the scenes named in LiftScenes the
// short-range soldiers' cover is lifts and the common cover serves the middle range only.
using UnityEngine;

public static partial class Scenes
{
    static readonly string[] LiftScenes = { "Level_3_1" };

    static void SpecialPoints(int[] row)
    {
        Prefabs.RegisterSpecial();
        int kinds = 0;
        for (int slot = 0; slot < row[(int)LEVEL_DATA_COL.NPC_TYPE_COUNT]; slot++) kinds |= LevelData.getNpcPointKind(row, slot);
        GameObject points = Obj("SpecialWayPoints");
        if (System.Array.IndexOf(LiftScenes, Application.loadedLevelName) >= 0)
        {
            foreach (EnemyWayPoint cover in GameObject.Find("WayPoints").GetComponentsInChildren<EnemyWayPoint>())
                cover.flags_NpcType = (int)NPC_TYPE.MIDDLE;
            for (int i = 0; i < 2; i++) Lift(points, 60 + i, NPC_TYPE.SHORT, new Vector3(-5 + 10 * i, -2, 19), new Vector3(-5 + 10 * i, 0, 19), new Vector3(-3.5f + 7 * i, -2, 19));
        }
        if ((kinds & (int)NPC_TYPE.KIDNAPPER) != 0)
            Lift(points, 62, NPC_TYPE.KIDNAPPER, new Vector3(0, -2, 20), new Vector3(0, 0, 20), new Vector3(1.5f, -2, 20));
        if ((kinds & (int)NPC_TYPE.SHIELD) != 0)
            for (int i = 0; i < 2; i++) Lift(points, 64 + i, NPC_TYPE.SHIELD, new Vector3(-2 + 4 * i, -2, 18), new Vector3(-2 + 4 * i, 0, 18), new Vector3(-3 + 6 * i, -2, 18));
        if ((kinds & (int)NPC_TYPE.MOTORCYCLE) != 0)
            Lift(points, 66, NPC_TYPE.MOTORCYCLE, new Vector3(14, -1, 18), new Vector3(4, 0, 18), new Vector3(-4, -1, 18));
        if ((kinds & (int)NPC_TYPE.TOWER) != 0)
            for (int id = 68; id < 70; id++)
                for (int step = 0; step < 2; step++)
                    WayPoint(points, id, step, (int)NPC_TYPE.TOWER, 0, new Vector3(id == 68 ? -6 : 6, 0, 22));
    }

    static void Lift(GameObject parent, int id, NPC_TYPE kind, Vector3 under, Vector3 top, Vector3 dodge)
    {
        Vector3[] steps = { under, top, dodge };
        for (int step = 0; step < steps.Length; step++)
        {
            EnemyWayPoint point = WayPoint(parent, id, step, (int)kind, (int)EnemyAI_Type.LIFT, steps[step]);
            point.flags_AI_Type_Shield = (int)EnemyAI_Type_Shield.LIFT;
            point.dontCheckHeight = true;
            point.randomRange = 0;
            if (step == 2) point.flag_Dodge_Setting = EnemyWayPoint.DODGE_SETTING_DODGE;
        }
    }
}

// The special enemies' models: each a soldier's body with its own AIAnimation_* and the AI its
// ways call for. The kidnapper holds his hostage in front of him: a body of its own on the
// "Hostage" layer whose boxes lead a shot to it (ColliderSet), so a shot at it counts against the
// player; its AI (AI_HOSTAGE_BASE) stays off while it is held. The shield is a metal box on the
// DefenseWeapon layer in the left hand (ColliderSet to itself, so the shot stops there).
public static partial class Prefabs
{
    public static void RegisterSpecial()
    {
        Resources.Register("Prefab/npc/character_10", () => Model<AIAnimation_Enemy, AI_ENEMY_LIFT>("character_10"));
        Resources.Register("Prefab/npc/character_11", Kidnapper);
        Resources.Register("Prefab/npc/character_06", () => Model<AIAnimation_Shield, AI_ENEMY_LIFT>("character_06"));
        Resources.Register("Prefab/npc/machine_bmw_01_moto", () => Model<AIAnimation_Motorcycle, AI_ENEMY_LIFT>("machine_bmw_01_moto"));
        Resources.Register("Prefab/npc/machine_guntower_01", () => Model<AIAnimation_Tower, AI_ENEMY_AWAKE>("machine_guntower_01"));
        Resources.Register("Prefab/npc/tower_cannon_01", () => Model<AIAnimation_Tower, AI_ENEMY_AWAKE>("tower_cannon_01"));
        Resources.Register("Prefab/weapons/weapon_shield", Shield);
    }

    static GameObject Kidnapper()
    {
        GameObject go = Model<AIAnimation_Kidnapper, AI_ENEMY_LIFT>("character_11");
        var hostage = new GameObject("hostage_kidnapped") { tag = "Hostage", layer = LayerMask.NameToLayer("Hostage") };
        hostage.transform.parent = go.transform;
        hostage.transform.localPosition = new Vector3(0, 0, 0.45f);
        ModelHP hp = hostage.AddComponent<ModelHP>();
        hp.hp = 50;
        hp.assignObj = hp.ragdollAssignObj = new GameObject[0];
        hp.hitPointTF = hp.helmetPointTF = new Transform[0];
        hostage.AddComponent<AIAnimation_Hostage>();
        hostage.AddComponent<AI_HOSTAGE_BASE>().enabled = false;
        Box("Bip001", hostage, new Vector3(0, 0.65f, 0), new Vector3(0.6f, 1.3f, 0.3f)).gameObject.AddComponent<ColliderSet>().myScriptTF = hostage.transform;
        Box("Bip001 Head_collider", hostage, new Vector3(0, 1.4f, 0), new Vector3(0.3f, 0.25f, 0.3f)).gameObject.AddComponent<ColliderSet>().myScriptTF = hostage.transform;
        return go;
    }

    static GameObject Shield()
    {
        GameObject go = NpcWeapon("weapon_shield");
        go.layer = LayerMask.NameToLayer("DefenseWeapon");
        go.tag = "Tag_Metal";
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.center = new Vector3(0.3f, -0.2f, 0.1f);
        box.size = new Vector3(0.9f, 1.3f, 0.1f);
        go.AddComponent<ColliderSet>().myScriptTF = go.transform;
        return go;
    }
}
