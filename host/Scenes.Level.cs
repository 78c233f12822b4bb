// The host's scene table: the "Level" scene (each level scene LevelResourceLoader names).
using UnityEngine;

public static partial class Scenes
{
    static void Level()
    {
    }
}
