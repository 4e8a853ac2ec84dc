/*
 * Walks the player through four panels in order: First's button leads to Second, clicking a copied
 * selection item leads to Third, Third's button leads to Four, and a copied start control starts
 * the game. Each step copies a live game UI element (the selection list, its label, the start
 * control) into this window at the same spot and routes clicks on the copy to the game window. The
 * copies are kept in fields so that later steps and HideWindow can destroy them, so HideWindow
 * expects SecondStep and FourStep to have run. Closing this window opens WindowID_Guidance2.
 */
using UnityEngine;
using System;

public class Guidance1 : UIBaseWindow 
{
	// FIRST
	private GameObject firstBtn;
	// SECOND
	private GameObject secondObj;
	// THIRD
	private GameObject thirdObj;
	// FOUR
	private GameObject fourObj;

	/// <summary>
	/// Copy of the scene's selection list, made in SecondStep and destroyed in HideWindow.
	/// </summary>
	private Transform militoryListCopy;
	private Transform startGameCopy;
	private Transform selectUI;
	private Transform labelCopy;
	private GameObject thirdBtn;

    public override void InitWindowOnAwake()
    {
		windowID = WindowID.WindowID_Guidance1;

        base.InitWindowOnAwake();
        InitWindowData();

		selectUI = GameUtility.FindDeepChild(gameObject, "BottomLeft/SelectUI");

		firstBtn = GameUtility.FindDeepChild(gameObject, "Right/First/Button").gameObject;

		secondObj = GameUtility.FindDeepChild(gameObject, "BottomLeft/Second").gameObject;

		thirdObj = GameUtility.FindDeepChild(gameObject, "BottomLeft/Third").gameObject;

		fourObj = GameUtility.FindDeepChild(gameObject, "BottomRight/Four").gameObject;

		thirdBtn = GameUtility.FindDeepChild(gameObject, "BottomLeft/Third/Button").gameObject;
			

		// Buttons are wired once, on awake. The panel holding thirdBtn stays inactive until
		// ThirdStep, so FourStep cannot run before a label copy exists.
		UIEventListener.Get(firstBtn).onClick = a=>
		{
			SecondStep();
		};

		UIEventListener.Get(thirdBtn).onClick = a=>
		{
			FourStep();
		};
	}

	void FirstStep()
	{
		secondObj.SetActive(false);		
		thirdObj.SetActive(false);		
		fourObj.SetActive(false);		
		firstBtn.transform.parent.gameObject.SetActive(true);
	}
		
	void SecondStep()
	{
		secondObj.SetActive(true);
		firstBtn.transform.parent.gameObject.SetActive(false);
		Transform militoryList = GameObject.Find("BottomLeft/SelectUI/MilitoryList").transform;
		// The copy is first parented under the original's parent and given the original's local
		// values, so it lands exactly over the original. Reparenting it to this window afterwards
		// keeps that world placement, because Unity's parent setter preserves world position.
		militoryListCopy = GameObject.Instantiate(militoryList) as Transform;
		militoryListCopy.parent = militoryList.parent;
		militoryListCopy.localPosition = militoryList.localPosition;
		militoryListCopy.localRotation = militoryList.localRotation;
		militoryListCopy.localScale = militoryList.localScale;
		militoryListCopy.parent = this.transform;

		for (int i = 0; i < militoryListCopy.childCount; ++i) 
		{
			// Only the first item (index 0) gets a listener. Its id is read from the original
			// item's AttackSelect, not from the copy.
			if (i > 0)
				break;
			Transform child = militoryListCopy.GetChild (i);
			AttackSelect attackSelect = militoryList.GetChild(i).gameObject.GetComponent<AttackSelect> ();
			UIBtnListener listener = UIBtnListener.Get (child.gameObject);
			listener.SetClickListener (this.BtnClick, attackSelect.GetId ());
		}
	}

	void BtnClick(GameObject obj, int param)
	{
		AttackSelect ac = obj.GetComponent<AttackSelect> ();
		// An item that is already selected is ignored. This stops a second click from forwarding
		// again and from running ThirdStep twice, which would make a second label copy and lose
		// track of the first.
		if (ac.IsSelect ())
			return;
		ac.Selected (true);
		UIGame win = UIManager.GetInstance ().GetGameWindow (WindowID.WindowID_Game) as UIGame;
		win.attackItemSelect.BtnClick (obj, param);
		ThirdStep ();
	}

	void ThirdStep()
	{
		secondObj.SetActive(false);
		thirdObj.SetActive(true);
		Transform label = GameObject.Find ("BottomLeft/SelectUI/Label").transform;
		labelCopy = GameObject.Instantiate (label) as Transform;
		labelCopy.parent = selectUI;
		labelCopy.localPosition = label.localPosition;
		labelCopy.localRotation = label.localRotation;
		labelCopy.localScale = label.localScale;
	}

	void FourStep()
	{
		thirdObj.SetActive(false);
		fourObj.SetActive(true);
		GameObject.DestroyObject (labelCopy.gameObject);
		GameObject gObj = GameObject.Find ("BottomRight/StartGame");
		startGameCopy = GameObject.Instantiate (gObj.transform) as Transform;
		startGameCopy.parent = gObj.transform.parent;
		startGameCopy.localPosition = gObj.transform.localPosition;
		startGameCopy.localRotation = gObj.transform.localRotation;
		startGameCopy.localScale = gObj.transform.localScale;
		startGameCopy.parent = this.transform;
		UIEventListener.Get (startGameCopy.gameObject).onClick = a => 
		{
			UIGame win = UIManager.GetInstance ().GetGameWindow (WindowID.WindowID_Game) as UIGame;
			win.StartGame ();
			UIManager.GetInstance().HideWindow(WindowID.WindowID_Guidance1, null);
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
		FirstStep ();
    }

    public override void HideWindow(Action action = null)
    {	
        base.HideWindow(action);
		GameObject.DestroyObject (militoryListCopy.gameObject);
		GameObject.DestroyObject (startGameCopy.gameObject);
		UIManager.GetInstance().ShowWindow(WindowID.WindowID_Guidance2, null);
	}
}
