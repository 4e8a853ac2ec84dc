/*
 * Lists unlock kinds; UT_Begin is zero, then military and item.
 */
using UnityEngine;

public enum UnlockType
{
    UT_Begin,
    UT_Military,
    UT_Item
}
