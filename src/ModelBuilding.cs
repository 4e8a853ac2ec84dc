/*
 * Assembles a building from a core, two walls, a ceiling and a floor, each a ModelBlock whose life
 * comes from the TemplateRoom lists at the current level. Init must run before InitBlockData,
 * which reads the building type to pick the core class and passes collapseTime to every block.
 * Destruction is wired through callbacks: the core raises CoreDestory, each wall lowers a counter,
 * and the ceiling collapses once both walls are gone. SupportPointsRuined drops the whole building
 * at once.
 */
using AssemblyCSharp;
using Core.CSV;
using Core.MVC;
using UnityEngine;

public class ModelBuilding : Model
{
    public string prefabPath;
    //塌陷速度
    public float collapseTime;

    //核心
    public ModelBlock theCore;
    //左边墙体
    public ModelWall leftWall;
    //右边墙体
    public ModelWall rightWall;
    //天花板
    public ModelGround theCeiling;
    //地板
    public ModelGround theFloor;

    //所在格子坐标
    protected int _gridX;
    protected int _gridY;
    private BuildingTypes _buildingType;
    
    private Vector3 _initPos = Vector3.zero;

    private int _crtLevel;
    private int _wallCount;
    private string mRoomId;

    protected virtual void Init(int gridX, int gridY, BuildingTypes type)
    {
        _buildingType = type;
        this._gridX = gridX;
        this._gridY = gridY;
        collapseTime = 0.5f;
    }

    //初始化建筑数据
    protected void InitBlockData(TemplateRoom data, int crtLevel)
    {
        _crtLevel = crtLevel;
        // Reset for each building so that WallDestory collapses the ceiling when the second wall
        // is lost.
        this._wallCount = 2;

        this.prefabPath = "Building/Prefab/" + data.prefabName;
        this.mRoomId = data.id;
        
        //加载数据
        int[] coreLifeArr = data.coreLife.ToIntArray();
        int[] leftLifeArr = data.leftLife.ToIntArray();
        int[] rightLifeArr = data.rightLife.ToIntArray();
        int[] ceilingLifeArr = data.ceilingLife.ToIntArray();
        int[] floorLifeArr = data.floorLife.ToIntArray();

        //根据类型创建核心对象
        if (_buildingType == BuildingTypes.Defense || _buildingType == BuildingTypes.Abstacle)
        {
            theCore = new ModelCoreDefense();
        }
        else
        {
            theCore = new ModelCoreRoom();
        }

        //初始化方块数据
        theCore.Init(coreLifeArr[_crtLevel], collapseTime, data.defens, CoreDestory);
        leftWall = new ModelWall();
        leftWall.Init(leftLifeArr[_crtLevel], collapseTime, data.defens, WallDestory);
        rightWall = new ModelWall();
        rightWall.Init(rightLifeArr[_crtLevel], collapseTime, data.defens, WallDestory);
        theCeiling = new ModelGround();
        theCeiling.Init(ceilingLifeArr[_crtLevel], collapseTime, 0, null);  //天花板没有行为
        theFloor = new ModelGround();
        theFloor.Init(floorLifeArr[_crtLevel], collapseTime, 0, null);  //地板没有行为
    }

    protected virtual void CoreDestory()
    {
        RaiseEvent(EventTypes.CoreDestory, mRoomId, _buildingType);
    }

    public void WallDestory()
    {
        _wallCount--;
        if (_wallCount == 0)
        {
            theCeiling.Collapse();
        }
    }

    public Vector3 InitPos
    {
        get {
            // Vector3.zero marks the cached value as unset, so a grid point at the origin is
            // recomputed on every read.
            if (_initPos == Vector3.zero)
            {
                _initPos = ModelGrid.PointToPos(_gridX, _gridY);
            }
            return _initPos;
        }
    }
    
    //建筑倒塌
    protected void Collapse()
    {
        Refresh(BuildingEvents.Collapse);
    }

    public virtual void SupportPointsRuined()
    {
        // Each block's Collapse acts only while that block still exists, so parts already
        // destroyed are skipped.
        Collapse();
        theCore.Collapse();
        theCeiling.Collapse();
        theFloor.Collapse();
        leftWall.Collapse();
        rightWall.Collapse();
    }
}
