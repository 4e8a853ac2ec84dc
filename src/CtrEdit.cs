/*
 * Takes the castle editor's events and applies them to ModelEditCastle.Instance. Arguments:
 * ClickBuildingIcon(int id) places that building on grid point (0, 0) and selects it;
 * EditSelectBuiding(Vector3 worldPos) selects the building whose area holds that grid point (none if
 * it is empty);
 * EditDragBuiding(Vector3 worldDelta) moves the selected one by the whole grid steps of the deltas
 * summed since the drag began; EditDragEnd ends the drag; EditSave; EditInventoryNum(string
 * "unitId;count;...") sets the inventory; EditClear removes every building; EditDeleteBuiding removes
 * the selected one; EventTypes.LoadCastle(int id) lays out that castle map, a saved one first.
 */
using Core.MVC;
using UnityEngine;

public class CtrEdit : Controller
{
    public override void RegistEventHandle()
    {
        AddEventHandler(EditorEvents.ClickBuildingIcon, ClickBuildingIcon);
        AddEventHandler(EditorEvents.EditSelectBuiding, SelectBuilding);
        AddEventHandler(EditorEvents.EditDragBuiding, DragBuilding);
        AddEventHandler(EditorEvents.EditDragEnd, DragEnd);
        AddEventHandler(EditorEvents.EditSave, Save);
        AddEventHandler(EditorEvents.EditInventoryNum, InventoryNum);
        AddEventHandler(EditorEvents.EditClear, Clear);
        AddEventHandler(EditorEvents.EditDeleteBuiding, DeleteBuilding);
        AddEventHandler(EventTypes.LoadCastle, LoadCastle);
    }

    private void ClickBuildingIcon(params object[] objs)
    {
        ModelEditCastle.Instance.CreateBuilding(objs[0].ToString());
    }

    private void SelectBuilding(params object[] objs)
    {
        Vector2i grid = ViewEditRoom.WorldPosToGridPos((Vector3)objs[0]);
        ModelEditCastle.Instance.Select(grid.x, grid.y);
    }

    private void DragBuilding(params object[] objs)
    {
        ModelEditCastle.Instance.Drag((Vector3)objs[0]);
    }

    private void DragEnd(params object[] objs)
    {
        ModelEditCastle.Instance.DragEnd();
    }

    private void Save(params object[] objs)
    {
        ModelEditCastle.Instance.Save();
    }

    private void InventoryNum(params object[] objs)
    {
        ModelEditCastle.Instance.SetInventory(objs[0].ToString());
    }

    private void Clear(params object[] objs)
    {
        ModelEditCastle.Instance.Clear();
    }

    private void DeleteBuilding(params object[] objs)
    {
        ModelEditCastle.Instance.DeleteSelected();
    }

    private void LoadCastle(params object[] objs)
    {
        ModelEditCastle.Instance.Load((int)objs[0]);
    }
}
