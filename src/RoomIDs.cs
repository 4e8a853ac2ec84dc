/// <summary>
/// Fixes room and defense IDs; the obstacles and towers sit at 20000 and above.
/// </summary>
public enum RoomIDs
{
    BuildingBase = 10000,
    CrystalCollection = 10002,
    GoldCollection = 10003,
    AbstacleWall = 20080,
    AbstacleCeiling = 20090,
    ArrowTower = 20000,
    CannonTower = 20100
}
