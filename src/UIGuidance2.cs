/*
 * Shows one button that spawns a unit with the battlefield's current attack id at the fixed point
 * (51, 14, 0) and then closes this window.
 */
using UnityEngine;

public class UIGuidance2 : UIBaseWindow
{
	private GameObject btnClick;

	public UIGuidance2 ()
	{
	}

	public override void InitWindowOnAwake()
	{
		base.InitWindowOnAwake();
		this.windowID = WindowID.WindowID_Guidance2;
		InitWindowData();

		this.btnClick = GameUtility.FindDeepChild (this.gameObject, "Center/First/Button").gameObject;
		UIEventListener.Get (this.btnClick).onClick = a => 
		{
			int id = ModelBattlefield.Instance.AttackID;
            ModelBattlefield.Instance.modelMilitary.CreateMilitary(id, new Vector3(51f, 14f, 0f));
			UIManager.GetInstance().HideWindow(WindowID.WindowID_Guidance2, null);
		};
	}

	public override void InitWindowData()
	{
		base.InitWindowData();

		// A fixed window with the Normal collider mode. ShowWindow and HideWindow are not
		// overridden, so nothing is copied or destroyed.
		windowData.windowType = UIWindowType.Fixed;
		windowData.showMode = UIWindowShowMode.DoNothing;
		windowData.colliderMode = UIWindowColliderMode.Normal;
	}
}
