/*
 * Shows a fixed window with the Normal collider mode whose single button, found under
 * Center/Second, closes the window.
 */
using UnityEngine;

public class UIGridance12 : UIBaseWindow
{
	private GameObject button;

	public UIGridance12 ()
	{
	}

	public override void InitWindowOnAwake()
	{
		base.InitWindowOnAwake();
		this.windowID = WindowID.WindowID_Guidance12;
		InitWindowData();

		this.button = GameUtility.FindDeepChild (this.gameObject, "Center/Second/Button").gameObject;
		// The window is hidden through UIManager by its id rather than by calling HideWindow
		// directly.
		UIEventListener.Get (this.button).onClick = a => 
		{
			UIManager.GetInstance().HideWindow(WindowID.WindowID_Guidance12, null);
		};
	}

	public override void InitWindowData()
	{
		base.InitWindowData();

		windowData.windowType = UIWindowType.Fixed;
		windowData.showMode = UIWindowShowMode.DoNothing;
		windowData.colliderMode = UIWindowColliderMode.Normal;
	}
}
