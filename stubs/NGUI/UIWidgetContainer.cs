/* Stands in for NGUI's UIWidgetContainer: base of buttons, bars and grids. */
using UnityEngine;

public abstract class UIWidgetContainer : MonoBehaviour
{
}
