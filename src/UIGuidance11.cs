/*
 * Shows a copy of the selection list under this window's SelectUI and keeps it until hide.
 * NewMilitary must be called after ShowWindow: it finds the copied item with a given id, moves the
 * First panel onto that item's grid cell and makes that item clickable. Clicking it selects the
 * item in the game window, adds a copy of the list label, and swaps the First panel for the
 * Second, whose button closes the window. HideWindow then destroys both copies.
 */
using System;
using UnityEngine;

public class UIGuidance11 : UIBaseWindow
{
	private Transform selectUI;

	private Transform militoryListCopy;

	private Transform labelCopy;

	private Transform first;

	private GameObject secondBtn;

	public UIGuidance11 ()
	{
	}

	public override void InitWindowOnAwake()
	{
		windowID = WindowID.WindowID_Guidance11;
		base.InitWindowOnAwake();
		InitWindowData();
		selectUI = GameUtility.FindDeepChild(gameObject, "BottomLeft/SelectUI");
		first = GameUtility.FindDeepChild (this.gameObject, "BottomLeft/First");
		secondBtn = GameUtility.FindDeepChild (gameObject, "BottomLeft/Second/Button").gameObject;
		UIEventListener.Get(secondBtn).onClick = a => 
		{
			UIManager.GetInstance().HideWindow(WindowID.WindowID_Guidance11, null);
		};
	}

    public override void InitWindowData()
    {
        base.InitWindowData();

        windowData.windowType = UIWindowType.Fixed;

        windowData.showMode = UIWindowShowMode.DoNothing;

        windowData.colliderMode = UIWindowColliderMode.WithBg;
	}

    public override void ShowWindow()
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
			
			Transform child = this.militoryListCopy.GetChild (i);
			// Ids are copied from each original item to the copy at the same index, so that
			// NewMilitary can match copies by id.
			int id = militoryList.GetChild(i).gameObject.GetComponent<AttackSelect> ().GetId ();
			child.gameObject.GetComponent<AttackSelect> ().SetId (id);
		}

		this.first.gameObject.SetActive (true);
		this.secondBtn.transform.parent.gameObject.SetActive (false);
	}

	void BtnClick(GameObject obj, int param)
	{
		AttackSelect ac = obj.GetComponent<AttackSelect> ();
		// An item that is already selected is ignored, so the label is not copied twice.
		if (ac.IsSelect ())
			return;
		ac.Selected (true);
		UIGame win = UIManager.GetInstance ().GetGameWindow (WindowID.WindowID_Game) as UIGame;
		win.attackItemSelect.BtnClick (obj, param);
		win.attackItemSelect.SelectItem (param);
		Transform label = GameObject.Find ("BottomLeft/SelectUI/Label").transform;
		this.labelCopy = GameObject.Instantiate (label) as Transform;
		this.labelCopy.parent = selectUI;
		this.labelCopy.localPosition = label.localPosition;
		this.labelCopy.localRotation = label.localRotation;
		this.labelCopy.localScale = label.localScale;
		this.first.gameObject.SetActive (false);
		this.secondBtn.transform.parent.gameObject.SetActive (true);
	}

	public void NewMilitary(int id)
	{
		UIGrid grid = this.militoryListCopy.gameObject.GetComponent<UIGrid> ();
		int count = 0;
		int line = 0;
		// Rebuilds the grid layout from the UIGrid settings: the offset is the column times
		// cellWidth across and the row times cellHeight downward. With maxPerLine 3, cellWidth 100
		// and cellHeight 120, the item at index 4 sits at column 1, row 1, giving (100, -120, 0).
		for (int i = 0; i < 	this.militoryListCopy.childCount; ++i) 
		{
			Transform child = this.militoryListCopy.GetChild (i);
			Vector3 lp = new Vector3 (grid.cellWidth * count, -grid.cellHeight * line, 0);
			AttackSelect at = child.gameObject.GetComponent<AttackSelect> ();
			if (at.GetId() == id) {
				this.first.localPosition = lp;
				UIBtnListener listener = UIBtnListener.Get (child.gameObject);
				listener.SetClickListener (this.BtnClick, at.GetId ());
				break;
			}
			// A maxPerLine of zero or less never wraps, so all items fall on one row.
			if(++count >= grid.maxPerLine && grid.maxPerLine>0)
			{
				count = 0;
				line++;
			}
		}
	}

	public override void HideWindow (System.Action action = null)
	{	
		base.HideWindow(action);
		GameObject.DestroyObject (this.militoryListCopy.gameObject);
		GameObject.DestroyObject (this.labelCopy.gameObject);
	}
}
