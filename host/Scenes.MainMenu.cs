// The host's scene table: the "MainMenu" scene.
using UnityEngine;

public static partial class Scenes
{
    static void MainMenu()
    {
    }
}
