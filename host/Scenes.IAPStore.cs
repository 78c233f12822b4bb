// The host's scene table: the "IAPStore" scene.
using UnityEngine;

public static partial class Scenes
{
    static void IAPStore()
    {
    }
}
