/*
 * On show, copies the attack item table into this window and finds the first item whose original
 * reports a count of zero. The Point1 marker is moved to that item, and only that item answers
 * clicks. Clicking it selects the item, forwards its id to the game window's item table and closes
 * this window, which destroys the copy.
 */
using System;
using UnityEngine;

public class UIGuidance10 : UIBaseWindow
{
	private Transform militoryListCopy;

	private Transform attackItem;

	private Transform point;

	public UIGuidance10 ()
	{
	}

	public override void InitWindowOnAwake()
	{
		base.InitWindowOnAwake();
		this.windowID = WindowID.WindowID_Guidance10;
		InitWindowData();

		this.attackItem = GameUtility.FindDeepChild (this.gameObject, "BottomLeft/AttackItem");
		this.point = GameUtility.FindDeepChild (this.gameObject, "BottomLeft/Point1");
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

		Transform militoryList = GameObject.Find ("BottomLeft/AttackItem/Table").transform;
		// A fresh copy is made on every show, and HideWindow destroys it.
		this.militoryListCopy = GameObject.Instantiate(militoryList) as Transform;
		this.militoryListCopy.parent = this.attackItem;
		this.militoryListCopy.localPosition = militoryList.localPosition;
		this.militoryListCopy.localRotation = militoryList.localRotation;
		this.militoryListCopy.localScale = militoryList.localScale;
		for (int i = 0; i < this.militoryListCopy.childCount; ++i) 
		{
			
			Transform child = this.militoryListCopy.GetChild (i);
			AttackItem ac = militoryList.GetChild(i).gameObject.GetComponent<AttackItem> ();
			// Counts are read from the original items, matched to the copies by child index. If no
			// item has a count of zero, nothing is wired and the marker keeps its old spot.
			if (ac.GetCount ()== 0) {
				this.point.localPosition = child.localPosition;

					UIBtnListener listener = UIBtnListener.Get (child.gameObject);
					listener.SetClickListener (this.BtnClick, ac.GetId ());
					break;
			}
		}
	}

	void BtnClick(GameObject obj, int param)
	{
		AttackItem ac = obj.GetComponent<AttackItem> ();
		ac.Selected (true);
		UIGame win = UIManager.GetInstance ().GetGameWindow (WindowID.WindowID_Game) as UIGame;
		win.attackItemTable.BtnClick (param);
		UIManager.GetInstance ().HideWindow (WindowID.WindowID_Guidance10, null);
	}

	public override void HideWindow (System.Action action = null)
	{	
		base.HideWindow(action);
		GameObject.DestroyObject (this.militoryListCopy.gameObject);
	}
}
