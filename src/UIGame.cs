/*
 * This is the battle screen window. On awake it finds its child widgets by hierarchy path and
 * wires the pause and start buttons. ShowWindow resets the pre-battle selection state, hides the
 * boss bar and initialises the bar from the boss template's life. StartGame switches to play,
 * shows the boss bar and, if configured, the countdown, then raises the StartGame event.
 * UpdateHPBar passes boss HP through to the bar.
 */
using System;
using UnityEngine;
using Core.CSV;
using Core.MVC;

public class UIGame : UIBaseWindow {

	public AttackItemTable attackItemTable = null;
	
	public AttackItemSelect attackItemSelect = null;
	
	private UIGameTarget gameTarget = null;
	
	public UIGameTarget GameTarget{ get { return gameTarget;} }
	
	private Countdown countdown = null;
	
	private GameObject btnPause = null;

	private GameObject btnStartGame = null;

    private BossHPBarControl hpBar = null;

	public UIGame () {
		
	}


	public override void InitWindowOnAwake()
	{
		windowID = WindowID.WindowID_Game;
		base.InitWindowOnAwake();
		InitWindowData();
		// The paths are relative to this window's object and must match the prefab hierarchy for
		// these lookups to find anything.
		gameTarget = GameUtility.FindDeepChild<UIGameTarget>(gameObject, "TopRight/GameTarget");
		countdown = GameUtility.FindDeepChild<Countdown> (gameObject, "Top/Countdown");
		btnPause = GameUtility.FindDeepChild (gameObject, "TopLeft/PauseGame").gameObject;
		btnStartGame = GameUtility.FindDeepChild (gameObject, "BottomRight/StartGame").gameObject;

        hpBar = GameUtility.FindDeepChild<BossHPBarControl>(gameObject, "Top/BossHp");

        // The boss bar stays hidden during unit selection and appears only in StartGame.
        hpBar.gameObject.SetActive(false);

        // Pause first sets the battlefield's next state, then opens the pause window over this
        // one.
        UIEventListener.Get(btnPause).onClick = delegate(GameObject obj)
        {
            ManagerBattlefield.Instance.NextState = GameState.GS_Game_Pause;
            UIManager.GetInstance().ShowWindow(WindowID.WindowID_Pause);
        };
		
		UIEventListener.Get (btnStartGame).onClick = delegate(GameObject obj) {
			// Start only proceeds once the attack table reports that a unit is selected for the
			// current level.
			if (attackItemTable.IsSelectMilitary(LevelManager.Instance.SelSmallLevel))
			{
		    	StartGame();
			}
		};	
		
	}
	
	
	public void StartGame()
	{
		// The state change is requested before the selection panel is hidden and the table's
		// GameStart is called.
		ManagerBattlefield.Instance.NextState = GameState.GS_Game_Play;
		attackItemSelect.Hide ();
		
		attackItemTable.GameStart ();

        hpBar.gameObject.SetActive(true);
		
		Core.CSV.TemplateCastleMap tpmap = Core.CSV.CSVManager.GetInstance().GetData<TemplateCastleMap>(ModelBattlefield.Instance.CurMapID);
		// The countdown object is shown and started only when the current map's template has a
		// countdown greater than 0.
		countdown.gameObject.SetActive (tpmap.countdown > 0);
		if (tpmap.countdown > 0)
		{
			countdown.StartCount (tpmap.countdown);
		}
		gameTarget.GameStart ();
		btnStartGame.SetActive (false);
		
		Core.MVC.NotifyManager.RaiseEvent (EventTypes.StartGame, LevelManager.Instance.SelSmallLevel);
	}
	
	public override void InitWindowData ()
	{
		base.InitWindowData ();
		
		// HideOther is set after the base data, so it replaces whatever show mode the base gave.
		windowData.showMode = UIWindowShowMode.HideOther;
	}
	
	
	public void RemoveAttackItem(int id) {
		attackItemSelect.CancenlSelect(id);
	}
	
	public override void ShowWindow ()
	{
		base.ShowWindow();
        attackItemTable.Init(ModelBattlefield.Instance.modelInventory);
		attackItemTable.SetRemoveItemFun (RemoveAttackItem);
        attackItemSelect.Init(ModelBattlefield.Instance.modelInventory);
        gameTarget.Init(ModelBattlefield.Instance.modelInventory);
        GetComponentInChildren<SpoilsSource>().Init();
        GetComponentInChildren<SelfSource>().Init();
		gameTarget.gameObject.SetActive (true);
		attackItemSelect.ItemTable =  attackItemTable;
		countdown.gameObject.SetActive (false);
		btnStartGame.SetActive (true);
        hpBar.gameObject.SetActive(false);
        // The boss comes from the castle model and its stats from the military template table.
        int bossid = ModelBattlefield.Instance.modelCastle.GetBossId();
        Core.CSV.TemplateMilitary  tem = Core.CSV.CSVManager.GetInstance().GetData<TemplateMilitary>(bossid);
        if (tem != null)
        {                        
            // The boss's life is passed as both current and max HP, so the bar starts full. If no
            // template is found, the bar keeps its previous values.
            hpBar.InitBoosBar(tem.life ,tem.life ,tem.icon); 
        }
		
		// Raised after all panels are initialised, announcing the selection phase for the chosen
		// level.
		Core.MVC.NotifyManager.RaiseEvent(EventTypes.SelectMilitary, LevelManager.Instance.SelSmallLevel);
	}	
	
	
	public override void HideWindow(Action action = null)
	{
		base.HideWindow(action);
		// The selection panel is hidden explicitly as well as the window itself.
		attackItemSelect.Hide();
	}
    /// <summary>
    ///  更新执行序列血条
    /// </summary>
    public void UpdateHPBar(int atValue ,int maxValue)
    {      
        // maxValue is passed along as given. The bar's segments come from its own per-segment HP
        // setting.
        hpBar.UpdateBossBar(atValue, maxValue);
    }

   

}
