/*
 * Lists unit events: Die, GetAttack, Repel, SubAttackSpeed and StopMove.
 */
using UnityEngine;

public enum UnitEvents
{
    Die,
    GetAttack,
    Repel,
    SubAttackSpeed,
    StopMove
}
