/*
 * Names building events; Collapse, with value zero, is the only member.
 */
using UnityEngine;

public enum BuildingEvents
{
   Collapse
}
