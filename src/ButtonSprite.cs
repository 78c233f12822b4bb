/*
 * Numbers five button sprite states, BUY at zero through SELECT at four.
 */
using System;

[Serializable]
public enum ButtonSprite
{
    BUY,
    TRY,
    EQUIP,
    UPGRADE,
    SELECT
}
