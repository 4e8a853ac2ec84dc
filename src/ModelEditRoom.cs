/*
 * One building, tower or castle unit on the castle editor's grid: its id, the prefab its view loads
 * and its grid point. Moving, selecting and removing it refresh its ViewEditRoom.
 */
using Core.CSV;
using Core.MVC;
using UnityEngine;

public class ModelEditRoom : Model
{
    public string id;
    public string prefabPath;
    // False for a castle unit, which stands inside the buildings and is left out of the layout rules.
    public bool isBuilding;
    public int gridX;
    public int gridY;

    public void Init(string roomId, int x, int y)
    {
        id = roomId;
        gridX = x;
        gridY = y;
        TemplateRoom data = CSVManager.GetInstance().GetData<TemplateRoom>(id);
        if (data == null)
        {
            data = CSVManager.GetInstance().GetData<TemplateDefense>(id);
        }
        isBuilding = data != null;
        if (isBuilding)
        {
            prefabPath = "Building/Prefab/" + data.prefabName;
        }
        else
        {
            prefabPath = "Military/Prefab/" + CSVManager.GetInstance().GetData<TemplateMilitary>(id).prefab;
        }
    }

    public Vector3 PointToPos()
    {
        return ViewEditRoom.PointToPos(gridX, gridY);
    }

    public void MoveTo(int x, int y, bool canBuild)
    {
        gridX = x;
        gridY = y;
        Refresh(EditBuildingEvents.UpdateGridPos, canBuild);
    }

    public void Select()
    {
        Refresh(EditBuildingEvents.SelectBuiding);
    }

    public void DestroySelf()
    {
        Refresh(EditBuildingEvents.DestroyBuilding);
    }
}
