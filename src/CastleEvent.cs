/*
 * Names castle events; CoreDestory, with value zero, is the only member.
 */
using UnityEngine;

public enum CastleEvent
{
    CoreDestory
}
