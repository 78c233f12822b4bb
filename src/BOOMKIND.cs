/*
 * Lists four explosion kinds; Max, equal to four, closes the list.
 */
using System;

[Serializable]
public enum BOOMKIND
{
    Normal,
    Flash,
    BigBomb,
    NormalBigBomb,
    Max
}
