/*
 * Lists range indicator shapes: none, round, cone, and left or right rectangles.
 */
using UnityEngine;

public enum RangeIndicatorType
{
    RIT_None,
    RIT_Round,
    RIT_Cone,
    RIT_RectLeft,
    RIT_RectRight
}
