/* Stand-in for UnityEngine.LayerMask: layer names as in the project's tag and layer settings. */
using System;

namespace UnityEngine
{
    public struct LayerMask
    {
        private static readonly string[] _names =
        {
            "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "", "",
            "Military", "DefensMilitary", "Missile", "Ground", "Defens", "RoomCore", "RoomWall", "Obstacle", "Ceiling"
        };

        public static int NameToLayer(string layerName)
        {
            return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(_names, layerName);
        }

    }
}
