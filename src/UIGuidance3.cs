/*
 * Copies the scene's TopRight/GameTarget element into this window's own TopRight node on each show
 * and destroys that copy on hide. The centre button closes the window.
 */
using System;
using UnityEngine;

public class UIGuidance3 : UIBaseWindow
{
	private GameObject btnCenter;

	private Transform gameTarget;

	private Transform topRight;

	public UIGuidance3 ()
	{
	}

	public override void InitWindowOnAwake()
	{
		this.windowID = WindowID.WindowID_Guidance3;
		base.InitWindowOnAwake();
		InitWindowData();

		this.btnCenter = GameUtility.FindDeepChild (this.gameObject, "Center/Button").gameObject;
		this.topRight = GameUtility.FindDeepChild (this.gameObject, "TopRight");
		UIEventListener.Get (this.btnCenter).onClick = a => 
		{
			UIManager.GetInstance().HideWindow(WindowID.WindowID_Guidance3, null);
		};
	}

	public override void InitWindowData()
	{
		base.InitWindowData();

		windowData.windowType = UIWindowType.Fixed;
		windowData.showMode = UIWindowShowMode.DoNothing;
		windowData.colliderMode = UIWindowColliderMode.WithBg;
	}

	public override void ShowWindow ()
	{
		base.ShowWindow();

		Transform target = GameObject.Find ("TopRight/GameTarget").transform;
		// The copy takes the original's local position, rotation and scale under this window's
		// TopRight, so it lines up only if both TopRight nodes share the same layout.
		this.gameTarget = GameObject.Instantiate (target) as Transform;
		this.gameTarget.parent = this.topRight;
		this.gameTarget.localPosition = target.localPosition;
		this.gameTarget.localRotation = target.localRotation;
		this.gameTarget.localScale = target.localScale;
	}

	public override void HideWindow (System.Action action = null)
	{	
		base.HideWindow(action);
		GameObject.DestroyObject (this.gameTarget.gameObject);
	}
}
