/// <summary>
/// Lists window collider modes: none, normal, or with a background.
/// </summary>
public enum UIWindowColliderMode
{
    None,
    Normal,
    WithBg
}
