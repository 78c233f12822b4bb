// The host's scene table, the level scene's parts for the modes with their own characters: the
// points the bosses walk, lift and run between (both sides of the player, each kind of boss way).
using UnityEngine;

public static partial class Scenes
{
    static void ModePoints(int[] row)
    {
        Prefabs.RegisterBosses();
        int kinds = 0;
        for (int slot = 0; slot < row[(int)LEVEL_DATA_COL.NPC_TYPE_COUNT]; slot++) kinds |= LevelData.getNpcPointKind(row, slot);
        int bosses = (int)(NPC_TYPE.BOSS_TERMINATOR | NPC_TYPE.BOSS_GHOSTRIDER | NPC_TYPE.BOSS_IRONMAN);
        if ((kinds & bosses) != 0)
        {
            GameObject points = Obj("BossWayPoints");
            for (int id = 10; id < 14; id++)
                for (int step = 0; step < 2; step++)
                {
                    EnemyWayPoint point = Add<EnemyWayPoint>(string.Format("{0:0000}-{1}_", id, step), points);
                    point.gameObject.tag = "WayPoint";
                    point.gameObject.AddComponent<FollowCamera>();
                    point.pointID = id;
                    point.stepID = step;
                    point.flags_NpcType = bosses;
                    point.flag_Dodge_Setting = EnemyWayPoint.DODGE_SETTING_NONE;
                    point.flags_AI_Type = (int)(EnemyAI_Type.LIFT | EnemyAI_Type.MOVING | EnemyAI_Type.RUNNING_ATTACK);
                    point.transform.position = new Vector3((id < 12 ? -1 : 1) * (2 + (id % 2) * 3), 0, 24 - step * 2);
                }
        }
    }
}
