/*
 * Plays the same six-image comic as UIManhua1 under its own window ID, but its ending closes the
 * window and sets the game state to GS_Game_Over instead of loading the battle.
 */
using UnityEngine;

public class UIManhua2 : UIManhua1 {
	
	public UIManhua2 () {
		
	}
	
	public override void InitWindowOnAwake()
	{
		// The base awake finds the images and the close button and sets its own ID; this override
		// then replaces that ID with this window's.
		base.InitWindowOnAwake();
		windowID = WindowID.WindowID_Manhua2;

		InitWindowData();
	}


	public override void InitWindowData ()
	{
		base.InitWindowData ();

	}
	
	
	public override void ShowWindow ()
	{
		base.ShowWindow();
	}

    /// <summary>
    /// The close button and the end of the timer both arrive here through the virtual AniEnd.
    /// </summary>
    public override void AniEnd()
    {
        UIManager.GetInstance().HideWindow(WindowID.WindowID_Manhua2);

        ManagerBattlefield.Instance.NextState = GameState.GS_Game_Over;
    }
}
