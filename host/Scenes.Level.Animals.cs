// The level scene, continued: the paths of the animals and the civilians. An animal comes from the
// far end of its path (point 30 on the ground, 31 in the air) straight at the player and escapes
// at its near end; a civilian (point 32) walks in from the side to its spot, does its action
// there and walks back out.
using UnityEngine;

public static partial class Scenes
{
    static void AnimalWaypoints()
    {
        GameObject points = Obj("AnimalWayPoints");
        Path(points, 30, NPC_TYPE.ANIMAL_LAND, new Vector3(0, -0.75f, 25), new Vector3(0, -0.75f, 12));
        Path(points, 31, NPC_TYPE.ANIMAL_FLY, new Vector3(0, -0.75f, 26), new Vector3(0, -0.75f, 13));
        Path(points, 32, NPC_TYPE.CIVILIAN, new Vector3(10, -0.75f, 18), new Vector3(0, -0.75f, 18), new Vector3(-10, -0.75f, 18));
    }

    static void Path(GameObject parent, int id, NPC_TYPE kind, params Vector3[] steps)
    {
        for (int step = 0; step < steps.Length; step++)
        {
            EnemyWayPoint point = WayPoint(parent, id, step, (int)kind, 0, steps[step]);
            point.flag_Dodge_Setting = EnemyWayPoint.DODGE_SETTING_NONE;
            point.dontCheckHeight = true;
        }
    }
}
