/// <summary>
/// Defines single-bit masks that can be ORed together into a layer mask; UI is 1&lt;&lt;5, and
/// Military through Ceiling run from 1&lt;&lt;10 to 1&lt;&lt;18.
/// </summary>
public enum Layers
{
    Default                 = 0x00000,
    UI                      = 0x00020,
    Military                = 0x00400,
    DefensMilitary          = 0x00800,
    Missile                 = 0x01000,
    Ground                  = 0x02000,
    Defens                  = 0x04000,
    RoomCore                = 0x08000,
    RoomWall                = 0x10000,
    Obstacle                = 0x20000,
    Ceiling                 = 0x40000
}
