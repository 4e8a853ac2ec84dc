/// <summary>
/// Lists pointer states: click, long press, drag and guide, with None last.
/// </summary>
public enum MouseState
{
    Click,
    LongPress,
    Drag,
    Guide,
    None
}
