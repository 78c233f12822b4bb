// The host's prefab table: the player's model ("Prefab/npc/character_player") and the player's
// weapons ("prefab/weapons/<prefab>", every weapon of the shop's weapon tabs). The level scene's
// builder calls Prefabs.RegisterPlayer(). The model carries an Animator, ModelAnimator and
// ModelBodyAnimator, a body and a head box and the hand dummies, on the Player layer; a weapon is a
// ModelWeapon with a fire sound.
using System.Linq;
using UnityEngine;

public static partial class Prefabs
{
    public static void RegisterPlayer()
    {
        Resources.Register("Prefab/npc/character_player", Player);
        for (int tab = 0; tab < 3; tab++)
            foreach (string name in LevelData.ItemFullData[tab].Select((row, eid) => LevelData.getItemDataPrefabName(tab, eid)).Where(n => n != "").Distinct())
                Resources.Register("prefab/weapons/" + name, () => Weapon(name));
    }

    static GameObject Player()
    {
        int player = LayerMask.NameToLayer("Player");
        var go = new GameObject("character_player") { layer = player };
        go.AddComponent<Animator>();
        go.AddComponent<ModelAnimator>();
        ModelBodyAnimator body = go.AddComponent<ModelBodyAnimator>();
        body.hitCollider = Box("Bip001", go, new Vector3(0, 0.75f, 0), new Vector3(0.6f, 1.5f, 0.4f));
        body.headObj = Box("Bip001 Head_collider", go, new Vector3(0, 1.65f, 0), new Vector3(0.3f, 0.3f, 0.3f)).gameObject;
        body.rightDummyTF = Child("Bip001 R Hand", go, new Vector3(0.3f, 1.1f, 0.2f));
        body.leftDummyTF = Child("Bip001 L Hand", go, new Vector3(-0.3f, 1.1f, 0.2f));
        return go;
    }

    static GameObject Weapon(string name)
    {
        var go = new GameObject(name) { layer = LayerMask.NameToLayer("PlayerWeapon") };
        ModelWeapon weapon = go.AddComponent<ModelWeapon>();
        weapon.fireSound = go.AddComponent<AudioSource>();
        return go;
    }
}
