/// <summary>
/// Lists window show modes: do nothing, hide others, or need or not need back navigation.
/// </summary>
public enum UIWindowShowMode
{
    DoNothing,
    HideOther,
    NeedBack,
    NoNeedBack
}
