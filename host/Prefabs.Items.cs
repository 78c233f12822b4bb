// The host's prefab table, continued: the drop items under "Prefab/items/" (the kinds, the grenade
// items and the safe-house items, each a box standing on its point on the Item layer with a
// DropItemObject of its kind: a mode it starts lasts 10 s, a medic heals 30) and the
// player's thrown grenade (WeaponsManager.GenerateStuffObject[0]: a trigger box that falls, with a
// Grenade_Remover); and the enemies' grenade, grenade launcher, rocket launcher and cannon under
// "Prefab/weapons/" (a ModelWeaponGrenade whose shot is lobbed by a Bomb onto its target). The
// level scene's builder calls Prefabs.RegisterItems() after RegisterCharacters().
using UnityEngine;

public static partial class Prefabs
{
    public static void RegisterItems()
    {
        for (int i = 0; i < LevelData.Drop_Item_Prefab.Length; i++)
            RegisterItem(LevelData.Drop_Item_Prefab[i], (DropItem)i);
        foreach (string name in LevelData.Drop_Item_Grenade_Prefab)
            RegisterItem(name, DropItem.Grenade);
        for (int i = 0; i < LevelData.Drop_Item_SafeHouse_Prefab.Length; i++)
            RegisterItem(LevelData.Drop_Item_SafeHouse_Prefab[i], DropItem.SafeHouse1 + i);
        foreach (string name in new[] { "weapon_grenade", "weapon_grenade_launcher", "weapon_rocket_launcher", "weapon_cannon" })
            Resources.Register("Prefab/weapons/" + name, () => GrenadeWeapon(name));
    }

    static GameObject GrenadeWeapon(string name)
    {
        var go = new GameObject(name) { layer = LayerMask.NameToLayer("Weapon") };
        ModelWeaponGrenade weapon = go.AddComponent<ModelWeaponGrenade>();
        weapon.fireSound = go.AddComponent<AudioSource>();
        weapon.dummyGunFireOther = new Transform[0];
        weapon.outGrenadeObject = Grenade();
        weapon.outGrenadeObject.AddComponent<Bomb>();
        return go;
    }

    static void RegisterItem(string name, DropItem kind) =>
        Resources.Register(LevelData.Drop_Item_Path + name, () => Item(name, kind));

    static GameObject Item(string name, DropItem kind)
    {
        var go = new GameObject(name) { layer = LayerMask.NameToLayer("Item") };
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = Vector3.one;
        box.center = new Vector3(0, 0.5f, 0);
        DropItemObject item = go.AddComponent<DropItemObject>();
        item.itemType = kind;
        item.value1 = kind == DropItem.Medic ? 30 : 10;
        return go;
    }

    /// <summary>The grenade the player throws, kept out of the scene as a prefab.</summary>
    public static GameObject Grenade() => EngineLoop.OutsideScene(() =>
    {
        var go = new GameObject("grenade") { layer = LayerMask.NameToLayer("PlayerWeapon") };
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(0.2f, 0.2f, 0.2f);
        box.isTrigger = true;
        go.AddComponent<Rigidbody>();
        go.AddComponent<Grenade_Remover>();
        return go;
    });
}
