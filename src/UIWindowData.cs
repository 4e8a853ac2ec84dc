/*
 * How a window is shown: its type, its show mode and its collider mode.
 */
[System.Serializable]
public class UIWindowData
{
    public UIWindowType windowType;
    public UIWindowShowMode showMode;
    public UIWindowColliderMode colliderMode;
}
