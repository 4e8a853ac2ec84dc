/*
 * The main menu window. On the first start, it sets the GamePreview flag and loads the preview
 * scene; on later starts, the start button opens level select with a forced reset. The back action
 * exits through the billing plugin, and the edit button's scene change is wired even though the
 * button ends up hidden.
 */
using UnityEngine;

public class UIMainMenu : UIBaseWindow {

	private GameObject btnStart;
    private GameObject btnEdit;

	public UIMainMenu () {		
	}
	
	public override void InitWindowOnAwake()
	{
		windowID = WindowID.WindowID_MainMenu;
		base.InitWindowOnAwake();
		
		InitWindowData();
		RegisterReturnLogic(RetrunPreLogic);
		
		btnStart = GameUtility.FindDeepChild(gameObject, "Start").gameObject;
        btnEdit = GameUtility.FindDeepChild(gameObject, "Edit").gameObject;
		
        UIEventListener.Get(btnStart).onClick = delegate(GameObject obj)
        {
            // A missing GamePreview key reads 0, so the first press takes the preview branch.
            int preview = PlayerPrefs.GetInt("GamePreview");
            if (preview > 0)
            {
                ShowWindowData data = new ShowWindowData();
                // forceResetWindow asks UIManager to reset the level window instead of reusing its
                // old state.
                data.forceResetWindow = true;
                UIManager.GetInstance().ShowWindow(WindowID.WindowID_Level, data); 
            }
            else
            {
                PlayerPrefs.SetInt("GamePreview", 1);
                // The battlefield model and controller are set up before the scene change event is
                // raised.
                ModelBattlefield.Instance.Init("2000");
                ManagerController.Instance.InitCTR((int)Tm.Core.GameScene.Preview);
                Core.MVC.NotifyManager.RaiseEvent(EventTypes.ChangeSceneBegin, SceneNames.ScenePreview);
            }
           
		};

        btnEdit.SetActive(true);
        // The edit button is switched on and then off, so it ends up hidden; its click handler is
        // still attached below.
        btnEdit.SetActive(false);

		UIEventListener.Get (btnEdit).onClick = delegate(GameObject obj) {
			Core.MVC.NotifyManager.RaiseEvent(EventTypes.ChangeSceneBegin, SceneNames.SceneCastleEdit);
							
		};
	}


	public override void InitWindowData()
	{
		base.InitWindowData();

		windowData.windowType = UIWindowType.Normal;
		windowData.showMode = UIWindowShowMode.HideOther;
		windowData.colliderMode = UIWindowColliderMode.None;
	}

	/// <summary>
	/// ShowWindow does not call the base version. It only activates the object and hides the top
	/// bar.
	/// </summary>
	public override void ShowWindow()
	{
		//第一个界面，显示后隐藏UITopBar界面
		gameObject.SetActive (true);
		UIManager.GetInstance ().HideWindow (WindowID.WindowID_TopBar);
	
	} 

	private bool RetrunPreLogic()
	{
		// Back hands exit handling to the billing object and returns true to mark it handled.
		CmBillingAndroid.Instance.ExitWithCallback("Main", "OnExitResult");
		return true;
	}
}
