// The host's prefab table: the three bosses under "Prefab/npc/" (a soldier's body on a CharacterController, flesh like an animal's, with its boss AI,
// its AIAnimation_Boss_* and ModelBoss, whose bossIdx is the boss's row of LevelData.bossStepEquip),
// and the ghost rider's entrance: the motorcycle ModelBoss.outShow throws in (OutShow, a body, and
// a short clip after which it is removed and the rider's AI starts); the hostage (a body on a
// CharacterController to run on, on the "Hostage" layer, so a shot at it counts against the player, with AI_HOSTAGE_BASE) and the VIP; the mole soldier (AI_ENEMY_MOLE).
using UnityEngine;

public static partial class Prefabs
{
    public static void RegisterBosses()
    {
        Resources.Register("Prefab/npc/boss_terminator_01", () => Boss<AIAnimation_Boss_Terminator, AI_BOSS_TERMINATOR>("boss_terminator_01", 1));
        Resources.Register("Prefab/npc/boss_ghostrider_02", () => Boss<AIAnimation_Boss_GhostRider, AI_BOSS_GHOSTRIDER>("boss_ghostrider_02", 2));
        Resources.Register("Prefab/npc/hostage_01", Hostage);
        Resources.Register("Prefab/npc/character_09", () => Model<AIAnimation_Enemy, AI_ENEMY_MOLE>("character_09"));
        Resources.Register("Prefab/npc/boss_ironman_01", () => Boss<AIAnimation_Boss_IronMan, AI_BOSS_IRONMAN>("boss_ironman_01", 3));
    }

    static GameObject Boss<TAnimation, TAI>(string name, int bossIdx) where TAnimation : AIAnimation_Base where TAI : AI_Base
    {
        // The controller is a collider of the root: only the child trigger is the "NPC" the areas
        // see, and a shot at any part of the body goes to the root's ModelHP.
        GameObject go = Model<TAnimation, TAI>(name, true);
        ModelBoss boss = go.AddComponent<ModelBoss>();
        boss.bossIdx = bossIdx;
        boss.otherWeaponDummyR = Child("Bip001 R Other", go, new Vector3(0.4f, 1.3f, 0.2f));
        boss.otherWeaponDummyL = Child("Bip001 L Other", go, new Vector3(-0.4f, 1.3f, 0.2f));
        if (bossIdx == 2)
        {
            var moto = new GameObject(name + "_outshow");
            moto.AddComponent<Rigidbody>();
            moto.AddComponent<Animation>();
            moto.AddComponent<OutShow>();
            moto.AddComponent<AnimationCloseDelMySelf>().waitTimeToDestroy = 2;
            boss.outShowObj = moto;
        }
        return go;
    }

    static GameObject Hostage() => Hostage<AI_HOSTAGE_BASE>("hostage_01");

    /// <summary>The VIP of an escort level: a hostage's body with AI_VIP, in the scene from its start.</summary>
    public static AI_VIP Vip() => Hostage<AI_VIP>("hostage_01_vip").GetComponent<AI_VIP>();

    static GameObject Hostage<TAI>(string name) where TAI : AI_HOSTAGE_BASE
    {
        GameObject go = Body(name);
        go.AddComponent<CharacterController>();
        int layer = LayerMask.NameToLayer("Hostage");
        foreach (Transform t in go.GetComponentsInChildren<Transform>(true)) t.gameObject.layer = layer;
        go.tag = "Hostage";
        go.GetComponent<ModelBodyAnimator>().npcCollider.gameObject.tag = "Hostage";
        go.AddComponent<AIAnimation_Hostage>();
        go.AddComponent<TAI>();
        return go;
    }
}
