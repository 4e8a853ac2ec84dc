/// <summary>
/// Lists window categories: normal, fixed and pop-up.
/// </summary>
public enum UIWindowType
{
    Normal,
    Fixed,
    PopUp
}
