/*
 * Lists editing events for building and grid creation, saving results and camera movement.
 */
using UnityEngine;

public enum EditEvents
{
    CreateBuilding,
    CreateGrid,
    SaveResult,
    CameraMove
}
