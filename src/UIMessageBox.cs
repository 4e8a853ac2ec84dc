/*
 * The message box: a text and one button whose click runs the caller's handler.
 * Children: "Text" (UILabel), "Button" with "Button/Label" (UILabel).
 */
using UnityEngine;

/// <summary>
/// Fills a popup's message text and button label, then wires the button's click to the caller's
/// handler. The three children are looked up once, on awake, so SetMessage must come after awake or
/// it dereferences null.
/// </summary>
public class UIMessageBox : UIBaseWindow
{
    private UILabel _text;
    private UILabel _buttonText;
    private GameObject _button;

    public override void InitWindowOnAwake()
    {
        windowID = WindowID.WindowID_MessageBox;
        base.InitWindowOnAwake();
        InitWindowData();

        _text = GameUtility.FindDeepChild<UILabel>(gameObject, "Text");
        _button = GameUtility.FindDeepChild(gameObject, "Button").gameObject;
        _buttonText = GameUtility.FindDeepChild<UILabel>(gameObject, "Button/Label");
    }

    public override void InitWindowData()
    {
        base.InitWindowData();

        windowData.windowType = UIWindowType.PopUp;
        windowData.showMode = UIWindowShowMode.DoNothing;
        windowData.colliderMode = UIWindowColliderMode.WithBg;
    }

    public void SetMessage(string text, string button, UIEventListener.VoidDelegate onClick)
    {
        _text.text = text;
        _buttonText.text = button;
        // Assigning rather than adding replaces any earlier handler, so a box reused for a new
        // message runs only the latest caller's handler.
        UIEventListener.Get(_button).onClick = onClick;
    }
}
