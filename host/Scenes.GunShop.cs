// The host's scene table: the "GunShop" scene.
using UnityEngine;

public static partial class Scenes
{
    static void GunShop()
    {
    }
}
