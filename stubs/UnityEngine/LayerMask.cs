// Stand-in for UnityEngine's LayerMask: the layer names of the game's project settings, by index.
using System;

namespace UnityEngine
{
    public struct LayerMask
    {
        static readonly string[] names =
        {
            "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
            "Player", "Enemy", "Hostage", "DeadObject", "PlayerWeapon", "StageWeapon", "Item", "Weapon",
            "DefenseWeapon", "RangeTarget",
        };
        public int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
        public static int NameToLayer(string layerName) => Array.IndexOf(names, layerName);
    }
}
