/* Stands in for NGUI's UIPanel: holds its clip region (nothing is clipped here). */
using UnityEngine;

public class UIPanel : UIRect
{
    public Vector4 baseClipRegion;
}
