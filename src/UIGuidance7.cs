/*
 * A fixed tutorial popup whose label and icon are filled by callers through SetWindowText and
 * SetIcon; it closes itself on its button.
 */
using UnityEngine;

public class UIGuidance7 : UIBaseWindow {

    private GameObject closeBtn;

    private UILabel labelText;
    private UISprite texIcon;

    public UIGuidance7 () {

    }

    public override void InitWindowOnAwake ()
    {
        windowID = WindowID.WindowID_Guidance7;
        base.InitWindowOnAwake ();

        closeBtn = GameUtility.FindDeepChild(gameObject, "Center/Second/Button").gameObject;

        labelText = GameUtility.FindDeepChild<UILabel>(gameObject, "Center/Second/Button/head/Label");
        texIcon = GameUtility.FindDeepChild<UISprite>(gameObject, "Center/Second/Button/icon");

        // Closing goes through UIManager by ID rather than deactivating the object directly.
        UIEventListener.Get (closeBtn).onClick = delegate(GameObject obj) {
                UIManager.GetInstance().HideWindow(WindowID.WindowID_Guidance7);
            };
    }

    public override void InitWindowData ()
    {
        base.InitWindowData ();

        windowData.windowType = UIWindowType.Fixed;
        // DoNothing leaves other windows as they are when this popup opens.
        windowData.showMode = UIWindowShowMode.DoNothing;
        windowData.colliderMode = UIWindowColliderMode.Normal;
    }

    public  void SetWindowText(string text)
    {
        // The label and icon references are found in InitWindowOnAwake, so these setters work only
        // after awake has run.
        labelText.text = text;


    }
    public  void SetIcon(string  icon)
    {
        texIcon.spriteName = icon;
    }

    public override void ShowWindow ()
    {
        base.ShowWindow ();

    }
}
