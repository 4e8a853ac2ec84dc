/*
 * A fixed tutorial popup with a background collider; callers set its icon and text through
 * SetIconAndText, and its centre button closes it.
 */
using UnityEngine;


public class UIGuidance9 : UIBaseWindow {
	
	private GameObject button;
	
	private UISprite spIcon;
	private UILabel lbText;
	
	public UIGuidance9 () {
		
	}
	public override void InitWindowOnAwake()
	{
		base.InitWindowOnAwake();
		windowID = WindowID.WindowID_Guidance9;
		
		InitWindowData();
		
		button = GameUtility.FindDeepChild(gameObject, "Center/Button").gameObject;
		spIcon = GameUtility.FindDeepChild<UISprite>(gameObject, "background/Sprite");
		lbText = GameUtility.FindDeepChild<UILabel>(gameObject, "background/Label");
		
		UIEventListener.Get (button).onClick = delegate(GameObject obj) {
			UIManager.GetInstance().HideWindow(WindowID.WindowID_Guidance9);
		};
	}
	
	public override void InitWindowData ()
	{
		base.InitWindowData ();
		
		windowData.windowType = UIWindowType.Fixed;
		windowData.showMode = UIWindowShowMode.DoNothing;
		windowData.colliderMode = UIWindowColliderMode.WithBg;
	}
    /// <summary>
    /// spIcon and lbText are assigned in InitWindowOnAwake, so this must be called after awake.
    /// </summary>
    public  void SetIconAndText(string icon , string text)
    {
        spIcon.spriteName = icon;  
		lbText.text = text;
    }
}
