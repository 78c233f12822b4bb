// The host's scene table, the level scene's parts for the modes with their own characters: the
// VIP and its tagged start, bound, escape and exit points; the scrolling scenery of a moving
// level; the far cover of snipers and grenadiers; the way the hostages run; the moles' holes; the points the bosses
// walk, lift and run between (both sides of the player, each kind of boss way).
using UnityEngine;

public static partial class Scenes
{
    static void ModePoints(int[] row, GameControl control)
    {
        if (row[(int)LEVEL_DATA_COL.LEVEL_GAME_MODE] == (int)GameMode.VIP)
        {
            // The VIP comes in from the right to the left bound, then makes for the escape point
            // (the escort distance further left) and the exit past it.
            control.ai_VIP = Prefabs.Vip();
            control.ai_VIP.transform.position = new Vector3(8, 0, 15);
            string[] tags = { "Vip_Start_Point", "Vip_Left_Bound", "Vip_Right_Bound", "Vip_Escapt_Point", "Vip_Exit_Point" };
            float[] xs = { 8, 2, -2, 0, 0 };
            for (int i = 0; i < tags.Length; i++)
            {
                GameObject point = Obj(tags[i]);
                point.tag = tags[i];
                point.transform.position = new Vector3(xs[i], 0, 15);
            }
        }
        Prefabs.RegisterBosses();
        // A moving level (VIP, Assault) scrolls its scenery under the camera.
        if (row[(int)LEVEL_DATA_COL.LEVEL_IS_DYNAMIC] == 1)
            GameObject.FindWithTag("MainCamera").AddComponent<GameObjectMove>().moveTarget = Obj("Stage");
        int kinds = 0;
        for (int slot = 0; slot < row[(int)LEVEL_DATA_COL.NPC_TYPE_COUNT]; slot++) kinds |= LevelData.getNpcPointKind(row, slot);
        int far = (int)(NPC_TYPE.LONG | NPC_TYPE.GRENADE);
        if ((kinds & far) != 0)
        {
            // The snipers' and grenadiers' cover, further back.
            GameObject points = Obj("FarWayPoints");
            for (int id = 20; id < 22; id++)
                for (int step = 0; step < 2; step++)
                {
                    WayPoint(points, id, step, far, (int)EnemyAI_Type.AWAKE, new Vector3(id == 20 ? -3 : 3, 0, 28 + step));
                }
        }
        if ((kinds & (int)NPC_TYPE.HOSTAGE) != 0)
        {
            // The hostages run across in front of the player, from one side to the other.
            GameObject points = Obj("HostageWayPoints");
            for (int id = 40; id < 42; id++)
                for (int step = 0; step < 2; step++)
                {
                    WayPoint(points, id, step, (int)NPC_TYPE.HOSTAGE, 0, new Vector3((id == 40) == (step == 0) ? -9 : 9, 0, 16));
                }
        }
        if ((kinds & (int)NPC_TYPE.MOLE) != 0)
        {
            // The moles' holes: each a point under the ground and the one it rises to.
            GameObject points = Obj("MoleWayPoints");
            for (int id = 50; id < 54; id++)
                for (int step = 0; step < 2; step++)
                {
                    WayPoint(points, id, step, (int)NPC_TYPE.MOLE, 0, new Vector3(-7 + (id - 50) * 4.5f, step == 0 ? -2 : 0, 19))
                        .dontCheckHeight = true;
                }
        }
        int bosses = (int)(NPC_TYPE.BOSS_TERMINATOR | NPC_TYPE.BOSS_GHOSTRIDER | NPC_TYPE.BOSS_IRONMAN);
        if ((kinds & bosses) != 0)
        {
            GameObject points = Obj("BossWayPoints");
            for (int id = 10; id < 14; id++)
                for (int step = 0; step < 2; step++)
                {
                    EnemyWayPoint point = WayPoint(points, id, step, bosses, (int)(EnemyAI_Type.LIFT | EnemyAI_Type.MOVING | EnemyAI_Type.RUNNING_ATTACK),
                        new Vector3((id < 12 ? -1 : 1) * (2 + (id % 2) * 3), 0, 21 - step * 2));
                    point.flag_Dodge_Setting = EnemyWayPoint.DODGE_SETTING_SHIFT_DEFENCE;
                    point.randomRange = 1;
                }
        }
    }
}
