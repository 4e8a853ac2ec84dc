/*
 * A guided tutorial that lays a copy of the battle screen's unit list over the original so the
 * player must pick three units in a fixed order. The step field gates the order. The first button
 * builds the copy; entry 2 (ThirdStep) sets step 2; the third panel's button sets step 3; entry 1
 * (FourStep) needs step 3 and sets 4; entry 0 (FiveStep) needs step 4 and closes the window. Each
 * accepted click goes through BtnClick, which mirrors it on the real UIGame selection. The label
 * copy is destroyed in FourStep and the list copy in HideWindow.
 */
using UnityEngine;

public class UIGuidance8 : UIBaseWindow {
	
	private Transform militoryListCopy = null;
	
	private Transform labelCopy = null;
	
	private Transform selectUI = null;
	
	private GameObject firstObj = null;
	private GameObject secondObj = null;
	private GameObject thirdObj = null;
	private GameObject fourObj = null;
    private GameObject fiveObj = null;

	private GameObject firstBtn = null;
	private GameObject thirdBtn = null;
	
	/// <summary>
	/// Holds 1 to 4 as the tutorial advances. FourStep and FiveStep act only on the exact value the
	/// step before them set.
	/// </summary>
	private int step = 1;

	public UIGuidance8 () {
		
	}


	public override void InitWindowOnAwake()
	{
		windowID = WindowID.WindowID_Guidance8;
		base.InitWindowOnAwake();
		InitWindowData();

		selectUI = GameUtility.FindDeepChild(gameObject, "BottomLeft/SelectUI");
		firstObj = GameUtility.FindDeepChild(gameObject, "Center/First").gameObject;
		secondObj = GameUtility.FindDeepChild(gameObject, "BottomLeft/Second").gameObject;
		thirdObj = GameUtility.FindDeepChild(gameObject, "BottomLeft/Third").gameObject;
		fourObj = GameUtility.FindDeepChild(gameObject, "BottomLeft/Four").gameObject;
        fiveObj = GameUtility.FindDeepChild(gameObject, "BottomLeft/Five").gameObject;
		
		firstBtn = GameUtility.FindDeepChild(gameObject, "Center/First/Button").gameObject;
		thirdBtn = GameUtility.FindDeepChild(gameObject, "BottomLeft/Third/Button").gameObject;
		
		UIEventListener.Get (firstBtn).onClick = delegate(GameObject obj) {
			firstObj.SetActive(false);
			secondObj.SetActive(true);
			SecondStep();
		};
		
		// Setting step 3 here is what lets FourStep respond to entry 1.
		UIEventListener.Get (thirdBtn).onClick = delegate(GameObject obj) {
			thirdObj.SetActive(false);
			fourObj.SetActive(true);
			step = 3;
		};
		
	}


	public override void InitWindowData ()
	{
		base.InitWindowData ();
			
		windowData.windowType = UIWindowType.Fixed;
		windowData.showMode = UIWindowShowMode.DoNothing;
		windowData.colliderMode = UIWindowColliderMode.WithBg;
	}
	
	
	public override void ShowWindow ()
	{
		base.ShowWindow();
		firstObj.SetActive (true);
		secondObj.SetActive (false);
		thirdObj.SetActive (false);
		fourObj.SetActive(false);
		fiveObj.SetActive(false);
		// Each show restarts at the first panel with step 1. The list copy is built only once the
		// first button is pressed.
		step = 1;
	}
	
	
	private void SecondStep()
	{
		// GameObject.Find searches the scene by path, so the original list must be active when
		// this runs.
		Transform listTrans = GameObject.Find ("BottomLeft/SelectUI/MilitoryList").transform;
		// The copy is parented under this window's SelectUI with the original's local transform,
		// so it sits where the original list appears.
		militoryListCopy = Instantiate (listTrans) as Transform;
		militoryListCopy.parent = selectUI;
		militoryListCopy.localPosition = listTrans.localPosition;
		militoryListCopy.localRotation = listTrans.localRotation;
		militoryListCopy.localScale = listTrans.localScale;
		
		// Only the first three children are wired, in reverse order: index 2 is picked first and
		// index 0 last.
		for (int i = 0; i < militoryListCopy.childCount; i++)
		{
			if (i > 2)
			{
				break;
			}
			Transform child = militoryListCopy.GetChild(i);
			// Ids are read from the original list's entries and passed to the copy's click
			// handlers as param.
			AttackSelect attackSelect = listTrans.GetChild(i).gameObject.GetComponent<AttackSelect>();
			UIBtnListener uibutton = UIBtnListener.Get(child.gameObject);
			if (i == 0)
			{
				uibutton.SetClickListener(FiveStep, attackSelect.GetId());
			}
			else if (i == 1)
			{
				uibutton.SetClickListener(FourStep, attackSelect.GetId());
			}
			else if (i == 2)
			{
				uibutton.SetClickListener(ThirdStep, attackSelect.GetId());
			}
		}
	}
	
	/// <summary>
	/// ThirdStep does not check step. A click on an entry that is already selected is ignored.
	/// </summary>
	private void ThirdStep(GameObject obj, int param)
	{
		AttackSelect attackSelect = obj.GetComponent<AttackSelect> ();
		if (attackSelect.IsSelect ())
		{
			return;
		}
		step = 2;
		BtnClick (obj, param);
		Transform label = GameObject.Find ("BottomLeft/SelectUI/Label").transform;
		labelCopy = Instantiate (label) as Transform;
		labelCopy.parent = selectUI;
		labelCopy.localPosition = label.localPosition;
		labelCopy.localRotation = label.localRotation;
		labelCopy.localScale = label.localScale;
			
		thirdObj.SetActive (true);
		secondObj.SetActive (false);
	}
	
	/// <summary>
	/// The copy's entry is marked selected here, and the same object and id go to the game window's
	/// selection, so the real selection matches the tutorial.
	/// </summary>
	private void BtnClick(GameObject obj, int param)
	{
		AttackSelect attackSelect = obj.GetComponent<AttackSelect>();
		attackSelect.Selected(true);
		UIGame UIgame = (UIGame)UIManager.GetInstance ().GetGameWindow (WindowID.WindowID_Game);
		UIgame.attackItemSelect.BtnClick (obj, param);
		UIgame.attackItemSelect.SelectItem (param);
	}
	
	
	private void FourStep(GameObject obj, int param)
	{
		// Entry 1 does nothing until the third panel's button has set step 3.
		if (step != 3)
		{
			return;
		}
		
		AttackSelect attackSelect = obj.GetComponent<AttackSelect> ();
		if (attackSelect.IsSelect ())
		{
			return;
		}
		step = 4;
		BtnClick (obj, param);
		
		fourObj.SetActive (false);
		fiveObj.SetActive (true);
		// The label copy made in ThirdStep is removed here, once the second pick is done.
		DestroyObject (labelCopy.gameObject);
	}
	
	private void FiveStep(GameObject obj, int param)
	{
        // Entry 0 works only after FourStep. It skips the already-selected check and closes the
        // tutorial after selecting.
        if (step != 4)
        {
            return;
		}
		BtnClick (obj, param);
		UIManager.GetInstance().HideWindow(WindowID.WindowID_Guidance8);
	}
	
	public override void HideWindow(System.Action action = null)
	{
		base.HideWindow(action);
		// The list copy is destroyed on hide. It exists only if SecondStep ran during this
		// showing.
		DestroyObject (militoryListCopy.gameObject);
	}
}
