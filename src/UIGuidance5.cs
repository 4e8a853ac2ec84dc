/*
 * Runs a four-step sequence tracked by step. On show, step is 1 and only BottomLeft, which holds a
 * copy of the first missile item, is visible. Clicking that copy selects the item and shows the
 * Second panel. Each centre button then spawns a unit with the current attack id at its own fixed
 * point and advances step. ShowThird reveals the Third or Four panel depending on step, and the
 * Four button closes the window.
 */
using System;
using UnityEngine;

public class UIGuidance5 : UIBaseWindow
{
	private GameObject btnCenter;
	private Transform missileCopy;
	private GameObject bottomLeft;
	private GameObject btnThird;
	private GameObject btnFour;
	/// <summary>
	/// The value is 1 before the item is picked, 2 after the Second button, 3 after the Third
	/// button and 4 after the Four button.
	/// </summary>
	private int step = 1;

	public UIGuidance5 ()
	{
	}

	public override void InitWindowOnAwake()
	{
		windowID = WindowID.WindowID_Guidance5;
		base.InitWindowOnAwake();
		InitWindowData();

		this.btnCenter = GameUtility.FindDeepChild (this.gameObject, "Center/Second/Button").gameObject;
		this.bottomLeft = GameUtility.FindDeepChild (this.gameObject, "BottomLeft").gameObject;
		this.btnThird = GameUtility.FindDeepChild (this.gameObject, "Center/Third/Button").gameObject;
		this.btnFour = GameUtility.FindDeepChild (this.gameObject, "Center/Four/Button").gameObject;

		UIEventListener.Get (this.btnCenter).onClick = a => 
		{
			step = 2;
			this.btnCenter.transform.parent.gameObject.SetActive(false);
            int id = ModelBattlefield.Instance.AttackID;
            ModelBattlefield.Instance.modelMilitary.CreateMilitary(id, new Vector3(27.2f, 32f, 0f));
		};

		UIEventListener.Get (this.btnThird).onClick = a => 
		{
			step = 3;
			this.btnThird.transform.parent.gameObject.SetActive(false);
            int id = ModelBattlefield.Instance.AttackID;
            ModelBattlefield.Instance.modelMilitary.CreateMilitary(id, new Vector3(39f, 7f, 0f));
		};

		UIEventListener.Get (this.btnFour).onClick = a => 
		{
			step = 4;
            int id = ModelBattlefield.Instance.AttackID;
            ModelBattlefield.Instance.modelMilitary.CreateMilitary(id, new Vector3(56f, 12f, 0f));
			UIManager.GetInstance().HideWindow(WindowID.WindowID_Guidance5, null);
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
		// Reset before showing, so a reopened window starts again from the item click.
		step = 1;
		base.ShowWindow();
		this.bottomLeft.SetActive (true);
		this.btnCenter.transform.parent.gameObject.SetActive (false);
		this.btnThird.transform.parent.gameObject.SetActive (false);
		this.btnFour.transform.parent.gameObject.SetActive (false);

		Transform missile = GameObject.Find ("BottomLeft/AttackItem/missile1").transform;
		this.missileCopy = GameObject.Instantiate(missile) as Transform;
		this.missileCopy.parent = missile.parent;
		this.missileCopy.localPosition = missile.localPosition;
		this.missileCopy.localRotation = missile.localRotation;
		this.missileCopy.localScale = missile.localScale;
		// Reparenting keeps the copy's world placement over the original while making it a child
		// of this window.
		this.missileCopy.parent = this.transform;
		AttackItem ac = missile.gameObject.GetComponent<AttackItem>();

		UIBtnListener listener = UIBtnListener.Get (this.missileCopy.gameObject);
		listener.SetClickListener (this.BtnClick, ac.GetId ());
	}

	void BtnClick(GameObject obj, int param)
	{
		// Only the first click counts. Once step has moved past 1, the copied item is ignored.
		if (step > 1)
			return;
		this.bottomLeft.SetActive (false);
		this.btnCenter.transform.parent.gameObject.SetActive (true);
		AttackItem ac = obj.GetComponent<AttackItem> ();
		ac.Selected (true);
		UIGame win = UIManager.GetInstance ().GetGameWindow (WindowID.WindowID_Game) as UIGame;
		win.attackItemTable.BtnClick (param);
	}

	public override void HideWindow (System.Action action = null)
	{	
		base.HideWindow(action);
		GameObject.DestroyObject (this.missileCopy.gameObject);
	}

	public void ShowThird()
	{
		// With step 2 this reveals the Third panel, and with step 3 the Four panel. At 1 or 4 it
		// changes nothing.
		if (step == 2) {
			this.btnThird.transform.parent.gameObject.SetActive (true);
		} else if (step == 3) {
			this.btnFour.transform.parent.gameObject.SetActive (true);
		}
	}
}
