// The host's prefab table: the NPC models under "Prefab/npc/" (every MODELLIST soldier) and their
// weapons under "Prefab/weapons/" (every EQUIPLIST weapon: a ModelWeaponBase with a fire sound).
// The level scene's builder calls Prefabs.RegisterCharacters(). A model carries what the game
// fetches from it: Animator, ModelAnimator, ModelBodyAnimator, ModelHP, AIAnimation_Enemy and its AI
// (AI_ENEMY_AWAKE, the soldier that rises from cover), a body box, a head box named
// "Bip001 Head_..." (a hit on it is a head shot), the "NPC" trigger the attack areas detect and the
// hand dummies. The AI's Start needs its waypoint: keep a model inactive until setWayPoint, and
// give AI_ENEMY_AWAKE setAIData(3), its AWAKE mode (a soldier's modes follow the EnemyAI_Type bits).
using System.Linq;
using UnityEngine;

public static partial class Prefabs
{
    public static void RegisterCharacters()
    {
        foreach (string name in LevelData.MODELLIST.Select(row => (string)row[0]).Where(n => n.StartsWith("character_")).Distinct())
            Resources.Register("Prefab/npc/" + name, () => Model<AIAnimation_Enemy, AI_ENEMY_AWAKE>(name));
        foreach (string name in LevelData.EQUIPLIST)
            Resources.Register("Prefab/weapons/" + name, () => NpcWeapon(name));
    }

    /// <summary>A model with its AIAnimation_* and AI; a walker walks on a CharacterController.</summary>
    static GameObject Model<TAnimation, TAI>(string name, bool walker = false) where TAnimation : AIAnimation_Base where TAI : AI_Base
    {
        GameObject go = Body(name);
        if (walker) Walker(go);
        go.AddComponent<TAnimation>();
        go.AddComponent<TAI>();
        return go;
    }

    /// <summary>A model without its AI: the AIAnimation_* and AI_* components come after it.</summary>
    static GameObject Body(string name)
    {
        int enemy = LayerMask.NameToLayer("Enemy");
        var go = new GameObject(name) { tag = "NPC", layer = enemy };
        go.AddComponent<Animator>();
        go.AddComponent<ModelAnimator>();
        ModelBodyAnimator body = go.AddComponent<ModelBodyAnimator>();
        ModelHP hp = go.AddComponent<ModelHP>();
        hp.assignObj = new GameObject[0];
        hp.ragdollAssignObj = new GameObject[0];
        hp.hitPointTF = new Transform[0];
        hp.helmetPointTF = new Transform[0];
        body.hitCollider = Box("Bip001", go, new Vector3(0, 0.75f, 0), new Vector3(0.6f, 1.5f, 0.4f));
        body.headObj = Box("Bip001 Head_collider", go, new Vector3(0, 1.65f, 0), new Vector3(0.3f, 0.3f, 0.3f)).gameObject;
        body.npcCollider = Box("NpcCollider", go, new Vector3(0, 0.9f, 0), new Vector3(0.6f, 1.8f, 0.4f));
        body.npcCollider.isTrigger = true;
        body.npcCollider.gameObject.tag = "NPC";
        body.rightDummyTF = Child("Bip001 R Hand", go, new Vector3(0.3f, 1.1f, 0.2f));
        body.leftDummyTF = Child("Bip001 L Hand", go, new Vector3(-0.3f, 1.1f, 0.2f));
        return go;
    }

    static GameObject NpcWeapon(string name)
    {
        var go = new GameObject(name) { layer = LayerMask.NameToLayer("Weapon") };
        go.AddComponent<ModelWeaponBase>().fireSound = go.AddComponent<AudioSource>();
        return go;
    }

    static Transform Child(string name, GameObject parent, Vector3 position)
    {
        var go = new GameObject(name) { layer = parent.layer };
        go.transform.parent = parent.transform;
        go.transform.localPosition = position;
        return go.transform;
    }

    static BoxCollider Box(string name, GameObject parent, Vector3 position, Vector3 size)
    {
        BoxCollider box = Child(name, parent, position).gameObject.AddComponent<BoxCollider>();
        box.size = size;
        return box;
    }
}
