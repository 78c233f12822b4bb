// The level scene, continued: the shooting range of the training level (a Training row). Two fixed
// targets on their stands; a lane whose three targets (MoveTargetAI, with their own hurt and dead
// animations) cross to a CollisionRange at its end that takes the ones that got away; a table (a
// JAR_TARGET CollisionRange) with three jars on it. Every level's HUD holds the hurt number a range
// target shows where it is hit. The targets stand at the scene's root, as WeaponsManager gives a hit
// on a part to the root's ModelHP.
using UnityEngine;

public static partial class Scenes
{
    static void Range(int[] row, GameControl control, GameObject hud)
    {
        Prefabs.RegisterRange();
        control.gui_hurtNum = Label("HurtNum", hud);
        control.gui_hurtNum.gameObject.SetActive(false);
        if (row[(int)LEVEL_DATA_COL.LEVEL_GAME_MODE] != (int)GameMode.Training) return;
        foreach (float x in new[] { -3f, 3f }) RangeTarget("range_ttarget1", new Vector3(x, 1, 12), 30);
        for (int i = 0; i < 3; i++)
        {
            GameObject mover = RangeTarget("range_ttarget2", new Vector3(-8 - 4 * i, 2.5f, 14), 30);
            mover.AddComponent<Animation>();
            mover.AddComponent<Rigidbody>().useGravity = false;
            mover.AddComponent<MoveTargetAI>().speed = 2;
        }
        RangeZone("LaneEnd", RANGE_TARGET_KIND.MOVE_TARGET, new Vector3(9, 2.5f, 14), new Vector3(1, 3, 2));
        RangeZone("JarTable", RANGE_TARGET_KIND.JAR_TARGET, new Vector3(0, 0.5f, 10), new Vector3(3, 0.6f, 1));
        for (int x = -1; x <= 1; x++) RangeTarget("jar", new Vector3(x, 0.4f, 10), 10);
    }

    static GameObject RangeTarget(string model, Vector3 position, float hp)
    {
        var target = (GameObject)Object.Instantiate(Resources.Load("Prefab/npc/" + model), position, Quaternion.identity);
        target.name = model;
        target.GetComponent<ModelHP>().setHP(hp);
        return target;
    }

    static void RangeZone(string name, RANGE_TARGET_KIND kind, Vector3 position, Vector3 size)
    {
        CollisionRange zone = Add<CollisionRange>(name);
        zone.targetKind = kind;
        zone.transform.position = position;
        BoxCollider box = zone.gameObject.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = size;
    }
}
