/*
 * Room building whose type and starting loot come from its numeric id: core rooms get 300000 gold
 * and water, other rooms none. Ids matching neither check keep BuildType at its default.
 */
using AssemblyCSharp;
using Core.CSV;
using UnityEngine;

//获取对应房间数据
public class ModelRoom : ModelBuilding {
    private BuildingTypes _buildType;
    private string _id;

    public void Init(string id, int gridX, int gridY) {
        this._gridX = gridX;
        this._gridY = gridY;
        _id = id;
        int iGolds = 0;
        int iWater = 0;
        // int.Parse throws on an id that isn't an integer.
        int iId = int.Parse(id);

        if(ConstantFun.IsCoreRoom(iId))
        {
            //核心
            BuildType = BuildingTypes.RoomCore;
            iGolds = 300000;
            iWater = 300000;
        }
        else if(ConstantFun.IsDefenseRoom(iId))
        {
            //防御
            BuildType = BuildingTypes.Defense;
        }
        var data = CSVManager.GetInstance().GetData<TemplateRoom>(id);

        // base.Init receives the type chosen above, which decides the core class that
        // InitBlockData creates.
        base.Init(gridX, gridY, BuildType);

        InitBlockData(data, 0);
        (this.theCore as ModelCoreRoom).InitSpoils(iGolds,iWater);
    }

    public BuildingTypes BuildType {
        get { return _buildType; }
        set
        {
            _buildType = value;
        }
    }

    public string GetRoomID {
        get {
            return _id;
        }
    }
}
