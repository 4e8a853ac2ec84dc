/*
 * Lists military events for creating units, missiles and magic.
 */
using UnityEngine;

public enum MilitaryEvents
{
	CreateUnit,
    CreateMissile,
    CreateMagic
}
