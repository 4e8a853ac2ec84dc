/*
 * Shows a copy of the second attack item over the game UI with the First panel visible. Clicking
 * the copy selects the item, forwards its id to the game window's table and swaps First for
 * Second. Second's button opens Third. Third's button closes the window and then, if a tower clone
 * exists in the scene, selects its ViewBlock and clears the selection at once.
 */
using System;
using UnityEngine;

public class UIGuidance6 : UIBaseWindow
{
	private GameObject firstObj;
	private GameObject secondObj;
	private Transform militaryCopy;
	private GameObject secondBtn;
	private GameObject thirdBtn;

	public UIGuidance6 ()
	{
	}

	public override void InitWindowOnAwake()
	{
		this.windowID = WindowID.WindowID_Guidance6;
		base.InitWindowOnAwake();
		InitWindowData();
		this.firstObj = GameUtility.FindDeepChild (this.gameObject, "BottomLeft/First").gameObject;
		this.secondObj = GameUtility.FindDeepChild (this.gameObject, "Center/Second").gameObject;
		this.secondBtn = GameUtility.FindDeepChild (this.gameObject, "Center/Second/Button").gameObject;
		this.thirdBtn = GameUtility.FindDeepChild (this.gameObject, "Center/Third/Button").gameObject;

		UIEventListener.Get (this.secondBtn).onClick = a =>
		{
			this.secondObj.SetActive(false);
			this.thirdBtn.transform.parent.gameObject.SetActive(true);
		};
	
		UIEventListener.Get (this.thirdBtn).onClick = a =>
		{
			UIManager.GetInstance ().HideWindow (WindowID.WindowID_Guidance6, null);
			// The lookup takes the first object with exactly this name. If none exists, the window
			// just closes.
			GameObject gObj = GameObject.Find("ArcherTower(Clone)");
			if(null != gObj)
			{
				ViewBlock block = gObj.GetComponentInChildren<ViewBlock>();
				IndicatorManager.SelectTower(block);
				IndicatorManager.ClearSelectedTower();
			}
		};
	}

	public override void InitWindowData()
	{
		base.InitWindowData();

		windowData.windowType = UIWindowType.Fixed;
		windowData.showMode = UIWindowShowMode.DoNothing;
		windowData.colliderMode = UIWindowColliderMode.Normal;
	}

	public override void ShowWindow ()
	{
		base.ShowWindow();
		this.firstObj.SetActive (true);
		this.secondObj.SetActive (false);
		this.thirdBtn.transform.parent.gameObject.SetActive (false);

		Transform missile = GameObject.Find ("BottomLeft/AttackItem/Table/Item2").transform;
		this.militaryCopy = GameObject.Instantiate(missile) as Transform;
		this.militaryCopy.parent = missile.parent;
		this.militaryCopy.localPosition = missile.localPosition;
		this.militaryCopy.localRotation = missile.localRotation;
		this.militaryCopy.localScale = missile.localScale;
		// Moving the copy from the original's parent to this window keeps its world placement, so
		// it sits over Item2, and it is destroyed by this window's HideWindow.
		this.militaryCopy.parent = this.transform;
		AttackItem ac = missile.gameObject.GetComponent<AttackItem>();
		UIBtnListener listener = UIBtnListener.Get (this.militaryCopy.gameObject);
		// The id passed on click is read from the original Item2's AttackItem.
		listener.SetClickListener (this.BtnClick, ac.GetId ());
	}

	void BtnClick(GameObject obj, int param)
	{
		this.firstObj.SetActive (false);
		this.secondObj.SetActive (true);
		AttackItem ac = obj.GetComponent<AttackItem> ();
		ac.Selected (true);
		UIGame win = UIManager.GetInstance ().GetGameWindow (WindowID.WindowID_Game) as UIGame;
		win.attackItemTable.BtnClick (param);
	}

	public override void HideWindow (System.Action action = null)
	{	
		base.HideWindow(action);
		GameObject.DestroyObject (this.militaryCopy.gameObject);
	}
}
