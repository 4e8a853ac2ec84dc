/*
 * Runs a four-panel sequence over a copy of the selection list. On show, the copy is made, the
 * first two copied items get listeners, and only the First panel is visible. First's button opens
 * Second; clicking item 1 selects it, copies the list label and opens Third; Third's button opens
 * Four and destroys that label copy. Clicking item 0 while Four is visible selects it and closes
 * the window, which destroys the list copy.
 */
using System;
using UnityEngine;

public class UIGuidance4 : UIBaseWindow
{
	private Transform militoryListCopy;

	private Transform labelCopy;

	private Transform selectUI;

	private GameObject firstObj;

	private GameObject secondObj;

	private GameObject thirdObj;

	private GameObject firstBtn;

	private GameObject thirdBtn;

	private GameObject fourObj;

	public UIGuidance4 ()
	{
	}

	public override void InitWindowOnAwake()
	{
		this.windowID = WindowID.WindowID_Guidance4;
		base.InitWindowOnAwake();
		InitWindowData();

		this.selectUI = GameUtility.FindDeepChild (this.gameObject, "BottomLeft/SelectUI");
		this.firstObj = GameUtility.FindDeepChild (this.gameObject, "BottomLeft/First").gameObject;
		this.secondObj = GameUtility.FindDeepChild (this.gameObject, "BottomLeft/Second").gameObject;
		this.thirdObj = GameUtility.FindDeepChild (this.gameObject, "BottomLeft/Third").gameObject;
		this.firstBtn = GameUtility.FindDeepChild (this.gameObject, "BottomLeft/First/Button").gameObject;
		this.thirdBtn = GameUtility.FindDeepChild (this.gameObject, "BottomLeft/Third/Button").gameObject;
		this.fourObj = GameUtility.FindDeepChild (this.gameObject, "BottomLeft/Four").gameObject;

		UIEventListener.Get (this.firstBtn).onClick = a => 
		{
			this.secondObj.SetActive(true);
			this.firstObj.SetActive(false);
		};
		UIEventListener.Get (this.thirdBtn).onClick = a => 
		{
			this.thirdObj.SetActive(false);
			this.fourObj.SetActive(true);
			// The label copy made in SecondStep is destroyed here, so this button assumes
			// SecondStep has run. Its Third panel is only shown by SecondStep.
			GameObject.DestroyObject(this.labelCopy.gameObject);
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

		Transform militoryList = GameObject.Find ("BottomLeft/SelectUI/MilitoryList").transform;
		this.militoryListCopy = GameObject.Instantiate(militoryList) as Transform;
		this.militoryListCopy.parent = selectUI;
		this.militoryListCopy.localPosition = militoryList.localPosition;
		this.militoryListCopy.localRotation = militoryList.localRotation;
		this.militoryListCopy.localScale = militoryList.localScale;
		for (int i = 0; i < this.militoryListCopy.childCount; ++i) 
		{
			// Only indices 0 and 1 are wired: index 0 to FourStep, the final step, and index 1 to
			// SecondStep. Ids come from the originals at the same index.
			if (i > 1)
				break;

			Transform child = this.militoryListCopy.GetChild (i);
			AttackSelect ac = militoryList.GetChild (i).gameObject.GetComponent<AttackSelect> ();
			UIBtnListener listener = UIBtnListener.Get (child.gameObject);
			if (i == 0) {
				listener.SetClickListener (this.FourStep, ac.GetId ());
			} else if (i == 1) {
				listener.SetClickListener (this.SecondStep, ac.GetId ());
			}
		}

		this.firstObj.SetActive (true);
		this.secondObj.SetActive (false);
		this.thirdObj.SetActive (false);
		this.fourObj.SetActive (false);
	}

	void SecondStep(GameObject obj, int param)
	{
		AttackSelect ac = obj.GetComponent<AttackSelect> ();
		// A repeat click on an item that is already selected returns early, so the label is not
		// copied again.
		if (ac.IsSelect ())
			return;
		this.BtnClick (obj, param);
		Transform label = GameObject.Find ("BottomLeft/SelectUI/Label").transform;
		this.labelCopy = GameObject.Instantiate (label) as Transform;
		this.labelCopy.parent = selectUI;
		this.labelCopy.localPosition = label.localPosition;
		this.labelCopy.localRotation = label.localRotation;
		this.labelCopy.localScale = label.localScale;
		this.thirdObj.SetActive (true);
		this.secondObj.SetActive (false);
	}

	void FourStep(GameObject obj, int param)
	{		
		// Item 0 does nothing until the Four panel is active, that is, until Third's button has
		// been clicked.
		if (!this.fourObj.activeSelf)
			return;
		this.BtnClick (obj, param);
		UIManager.GetInstance().HideWindow(WindowID. WindowID_Guidance4, null);
	}

	/// <summary>
	/// Shared by both steps. It marks the clicked copy as selected, then forwards it to the game
	/// window's selector both as a click and as a selection by id.
	/// </summary>
	void BtnClick(GameObject obj, int param)
	{
		AttackSelect ac = obj.GetComponent<AttackSelect> ();
		ac.Selected (true);
		UIGame win = UIManager.GetInstance ().GetGameWindow (WindowID.WindowID_Game) as UIGame;
		win.attackItemSelect.BtnClick (obj, param);
		win.attackItemSelect.SelectItem (param);
	}

	public override void HideWindow (System.Action action = null)
	{	
		base.HideWindow(action);
		GameObject.DestroyObject (militoryListCopy.gameObject);
	}
}
