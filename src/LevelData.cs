/*
 * Declares a partial Unity component that holds shared static integer fields, none of which gets
 * an initializer here.
 */
using UnityEngine;

[System.Serializable]
public partial class LevelData : MonoBehaviour {
    /// <summary>
    /// Static fields belong to the class, not to a component instance, so every LevelData sees the
    /// same values, and the attribute keeps each field out of serialization.
    /// </summary>
    [System.NonSerialized]
    public static int BossIconHELICOPTER;
    [System.NonSerialized]
    public static int MODELcharacter_01_01_01;
    [System.NonSerialized]
    public static int EQUIPMENT_COLT_ANACONDA;
    [System.NonSerialized]
    public static int PROFILE_PISTOL_01;
    [System.NonSerialized]
    public static int BOSS_S_E_CTL_IDX;
    [System.NonSerialized]
    public static int ITEM_LARGE_TEXTURE;
    [System.NonSerialized]
    public static int SKILL_VALUE1;
    [System.NonSerialized]
    public static int Archievement_ID_Pistol_Master_100;
    [System.NonSerialized]
    public static int LeaderBoard_ID_Total_Play_Time;
}
