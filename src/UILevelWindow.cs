/*
 * The level-select window. The first time any instance wakes, it fits the scroll panel's clip to
 * the screen and links the scrollbar. Each show numbers the UIItemLevel children in hierarchy
 * order, scrolls to the active level, hides every arrayYun object, plays background music and
 * opens the top bar. The back action opens the main menu.
 */
using UnityEngine;

public class UILevelWindow : UIBaseWindow {
	
	/// <summary>
	/// Because this flag is static, the clip adjustment runs once per process even if the window is
	/// created again.
	/// </summary>
	private static bool bModify = false;
	public UILevelWindow () {
		
	}
	public override void InitWindowOnAwake()
	{
		windowID = WindowID.WindowID_Level;
		InitWindowData();
		base.InitWindowOnAwake();
		RegisterReturnLogic(RetrunPreLogic);
		scrollView = GameUtility.FindDeepChild (gameObject, "Left/DragBackground").gameObject;
		scrollBar = GameUtility.FindDeepChild<UIScrollBar>(gameObject, "Left/Scroll Bar");
		
		if (!bModify)
		{
			//这里只需要做一次剪裁框的调整
			UIPanel up = scrollView.GetComponent<UIPanel>();
			// The clip region is sized to the screen width and height that UIManager reports,
			// centred on the panel.
			up.baseClipRegion = new Vector4(0, 0, UIManager.GetInstance().SceneWight, UIManager.GetInstance().SceneHeight);
			scrollView.transform.localPosition = new Vector3(485, 0, 0);
			
			UIScrollView uiScrollView = scrollView.GetComponent<UIScrollView>();
			uiScrollView.horizontalScrollBar = scrollBar;	
			
			bModify = true;
		}
	
	}


	public override void InitWindowData()
	{
		base.InitWindowData();

		windowData.windowType = UIWindowType.Normal;
		windowData.showMode = UIWindowShowMode.HideOther;
		windowData.colliderMode = UIWindowColliderMode.None;
	}

    public GameObject[] arrayYun;

	GameObject scrollView;
	UIScrollBar scrollBar;
    
	public override void ShowWindow()
	{
        base.ShowWindow();


        UIItemLevel[] tmpData = scrollView.GetComponentsInChildren<UIItemLevel>();
        int tmpIndex = 0;
        foreach (UIItemLevel t in tmpData)
        {
            // Indices follow the order returned by GetComponentsInChildren, so the hierarchy order
            // decides which entry is which level.
            t.Level = tmpIndex++;
        }

        // The scrollbar position is the active level as a fraction of the entry count; level 5 of
        // 20 entries gives 0.25.
        scrollBar.value = (float)LevelManager.Instance.ActiveLevel / tmpData.Length;

        foreach (GameObject go in arrayYun)
        {
            go.SetActive(false);
        }

        ManagerAudio.Instance.PlayBG("combat_planning_music");

        UIManager.GetInstance().ShowWindow(WindowID.WindowID_TopBar);
	}

	/// <summary>
	/// Returning true after opening the main menu reports that the back action was handled.
	/// </summary>
	private bool RetrunPreLogic()
	{
		//获得返回指令 前往MainMenu
		UIManager.GetInstance ().ShowWindow (WindowID.WindowID_MainMenu);
		return true;
	}
	
}
