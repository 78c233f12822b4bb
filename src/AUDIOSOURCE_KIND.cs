/*
 * Names fire and reload audio sources; Max equals their count, two.
 */
using System;

[Serializable]
public enum AUDIOSOURCE_KIND
{
    Fire,
    Reload,
    Max
}
