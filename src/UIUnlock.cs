/*
 * Names a unit the won battle unlocked; its button goes on to the result window.
 * Children: "Icon" (UISprite), "Name" (UILabel), "Button".
 */
using UnityEngine;

/// <summary>
/// Shows the icon and name handed to SetIcon in a popup whose one button replaces it with the
/// result window. The sprite and label are found on awake, so SetIcon must come after awake or it
/// dereferences null.
/// </summary>
public class UIUnlock : UIBaseWindow
{
    private UISprite _icon;
    private UILabel _name;

    public override void InitWindowOnAwake()
    {
        windowID = WindowID.WindowID_Unlock;
        base.InitWindowOnAwake();
        InitWindowData();

        _icon = GameUtility.FindDeepChild<UISprite>(gameObject, "Icon");
        _name = GameUtility.FindDeepChild<UILabel>(gameObject, "Name");
        UIEventListener.Get(GameUtility.FindDeepChild(gameObject, "Button").gameObject).onClick = (go) =>
        {
            // Hide comes before Show, so this popup is closed first and the result window opens
            // after it.
            UIManager.GetInstance().HideWindow(WindowID.WindowID_Unlock);
            UIManager.GetInstance().ShowWindow(WindowID.WindowID_Result);
        };
    }

    public override void InitWindowData()
    {
        base.InitWindowData();

        windowData.windowType = UIWindowType.PopUp;
        windowData.showMode = UIWindowShowMode.DoNothing;
        windowData.colliderMode = UIWindowColliderMode.WithBg;
    }

    public void SetIcon(string icon, string name)
    {
        _icon.spriteName = icon;
        _name.text = name;
    }
}
