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

        public int value;

        public static int NameToLayer(string layerName)
        {
            return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(_names, layerName);
        }

        public static string LayerToName(int layer)
        {
            return layer >= 0 && layer < _names.Length ? _names[layer] : "";
        }

        public static implicit operator int(LayerMask mask)
        {
            return mask.value;
        }

        public static implicit operator LayerMask(int intVal)
        {
            return new LayerMask { value = intVal };
        }
    }
}
