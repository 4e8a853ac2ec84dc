/*
 * Gives two grid directions, with LEFT as zero and RIGHT as one.
 */
using UnityEngine;

public enum GridDirection
{
    LEFT,
    RIGHT
}
