// The host's prefab table, continued: the shooting range's targets under "Prefab/npc/" (MODELLIST's
// "range_ttarget1..3" and "jar"): a model on the RangeTarget layer with a ModelHP and no AI (so it
// does no AI death), tagged with its surface. A board is a box with a bullseye before it named
// "collider_3" (WeaponsManager reads the number after "_" as the hit's rate); a jar's glass is a box
// on the PlayerWeapon layer with a JarTargetAI, the part a table's CollisionRange tells whether it
// stands on the table. The level scene's builder calls Prefabs.RegisterRange().
using UnityEngine;

public static partial class Prefabs
{
    public static void RegisterRange()
    {
        foreach (string name in new[] { "range_ttarget1", "range_ttarget2", "range_ttarget3", "jar" })
            Resources.Register("Prefab/npc/" + name, () => RangeTarget(name));
    }

    static GameObject RangeTarget(string name)
    {
        var go = new GameObject(name) { layer = LayerMask.NameToLayer("RangeTarget"), tag = name == "jar" ? "Tag_Glass" : name == "range_ttarget3" ? "Tag_Metal" : "Tag_Wood" };
        ModelHP hp = go.AddComponent<ModelHP>();
        hp.autoDoDead = false;
        hp.assignObj = new GameObject[0];
        hp.ragdollAssignObj = new GameObject[0];
        hp.hitPointTF = new Transform[0];
        hp.helmetPointTF = new Transform[0];
        if (name == "jar")
        {
            BoxCollider glass = Box("jar_body", go, new Vector3(0, 0.2f, 0), new Vector3(0.2f, 0.4f, 0.2f));
            glass.gameObject.layer = LayerMask.NameToLayer("PlayerWeapon");
            glass.gameObject.AddComponent<JarTargetAI>();
            return go;
        }
        go.AddComponent<BoxCollider>().size = new Vector3(1, 1.5f, 0.1f);
        Box("collider_3", go, new Vector3(0, 0.3f, -0.1f), new Vector3(0.3f, 0.3f, 0.05f));
        return go;
    }
}
