/// <summary>
/// Classifies buildings into five kinds, from RoomNormal to Military.
/// </summary>
public enum BuildingTypes
{
    RoomNormal,
    RoomCore,
    Defense,
    Abstacle,
    Military
}
