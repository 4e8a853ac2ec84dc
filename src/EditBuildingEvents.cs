/*
 * Lists editing events for one building: collapse, selection, grid position update and
 * destruction.
 */
using UnityEngine;

public enum EditBuildingEvents
{
    Collapse,
    SelectBuiding,
    UpdateGridPos,
    DestroyBuilding
}
