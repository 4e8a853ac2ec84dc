/*
 * Numbers editor UI events upward from 801, so ClickBuildingIcon is 801 and CameraMove is 810.
 */
using UnityEngine;
public enum EditorEvents
{
    ClickBuildingIcon = 801,
    EditSelectBuiding,
    EditDragBuiding,
    EditDragEnd,
    EditSave,
    EditBuildingNum,
    EditInventoryNum,
    EditClear,
    EditDeleteBuiding,
    CameraMove

}
