/*
 * Options for one UIManager.ShowWindow call: forceResetWindow shows the window again even if it is
 * already shown.
 */
public class ShowWindowData
{
    public bool forceResetWindow;
}
