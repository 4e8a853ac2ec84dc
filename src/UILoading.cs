/*
 * A loading window that only sets its ID and the NoNeedBack show mode.
 */
using UnityEngine;

public class UILoading : UIBaseWindow {

	public UILoading () {
		
	}
	
	public override void InitWindowOnAwake()
	{
		windowID = WindowID.WindowID_Loading;
		base.InitWindowOnAwake();
		
		InitWindowData();
	}


	public override void InitWindowData()
	{
		base.InitWindowData();
		windowData.showMode = UIWindowShowMode.NoNeedBack;
	}
	
	
}
