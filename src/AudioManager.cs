/*
 * Delay steps grow by 4410 each; MAX is ten times Ten.
 */
using System;

[Serializable]
public enum AudioDelay
{
    Zero = 0,
    One = 4410,
    Two = 8820,
    Three = 13230,
    Four = 17640,
    Five = 22050,
    Six = 26460,
    Seven = 30870,
    Eigth = 35280,
    Nine = 39690,
    Ten = 44100,

    MAX = 441000,
};

[Serializable]
public enum AudioPriorityKind
{
    NORMAL = 0,
    BOOM = 3,
    FIRE = 4,
    /// <summary>
    /// MAX takes FIRE plus one, so five.
    /// </summary>
    MAX
};
