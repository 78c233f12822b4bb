// The host's scene table: the "GameLevelSelect" scene.
using UnityEngine;

public static partial class Scenes
{
    static void GameLevelSelect()
    {
    }
}
