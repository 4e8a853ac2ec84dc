/*
 * Shows the tutorial windows while a level is played before it is won (it is still the active level).
 * SelectMilitary (the unit choice opens) and StartGame (the battle starts) carry the level; the tables
 * give the lesson of each moment, and a level whose unit is new (the previous castle unlocked it) points
 * at it in the choice (Guidance11) and shows its card at the start (Guidance9). The bomb lesson goes on
 * after each explosion, and on RunOutLevel the first unit that runs out shows the reinforcement lesson.
 */
using System.Collections.Generic;
using Core.CSV;
using Core.MVC;

public class CtrGuidance : Controller
{
	private static readonly Dictionary<int, WindowID> _selectWindows = new Dictionary<int, WindowID>
	{
		{ 0, WindowID.WindowID_Guidance1 },		// pick one unit and start; its hide shows Guidance2 (deploy)
		{ 2, WindowID.WindowID_Guidance4 },		// two units
		{ 5, WindowID.WindowID_Guidance8 },		// three units
	};

	private static readonly Dictionary<int, WindowID> _startWindows = new Dictionary<int, WindowID>
	{
		{ 1, WindowID.WindowID_Guidance3 },		// the goals
		{ 2, WindowID.WindowID_Guidance5 },		// bombs
		{ 4, WindowID.WindowID_Guidance12 },
		{ 5, WindowID.WindowID_Guidance6 },		// a unit of the table, then a tower's range
		{ 9, WindowID.WindowID_Guidance7 },		// the first boss
	};

	private const int RunOutLevel = 4;

	private bool _runOutShown;

	public override void RegistEventHandle()
	{
		AddEventHandler(EventTypes.SelectMilitary, SelectMilitaryHandler);
		AddEventHandler(EventTypes.StartGame, StartGameHandler);
		AddEventHandler(EventTypes.MissileExplode, MissileExplodeHandler);
		AddEventHandler(EventTypes.ClickMouse, DeployHandler);
		AddEventHandler(EventTypes.LongPress, DeployHandler);
		AddEventHandler(EventTypes.GuideMouse, DeployHandler);
	}

	private void SelectMilitaryHandler(params object[] objs)
	{
		int level = (int)objs[0];
		if (level != LevelManager.Instance.ActiveLevel)
		{
			return;
		}

		WindowID id;
		int unitId = NewMilitary(level);
		if (_selectWindows.TryGetValue(level, out id))
		{
			Show<UIBaseWindow>(id);
		}
		else if (unitId != 0)
		{
			UIGuidance11 win = Show<UIGuidance11>(WindowID.WindowID_Guidance11);
			if (win != null)
			{
				win.NewMilitary(unitId);
			}
		}
	}

	private void StartGameHandler(params object[] objs)
	{
		int level = (int)objs[0];
		_runOutShown = false;
		if (level != LevelManager.Instance.ActiveLevel)
		{
			return;
		}

		WindowID id;
		int unitId = NewMilitary(level);
		if (!_startWindows.TryGetValue(level, out id))
		{
			UIGuidance9 win = unitId == 0 ? null : Show<UIGuidance9>(WindowID.WindowID_Guidance9);
			if (win != null)
			{
				TemplateMilitary unit = CSVManager.GetInstance().GetData<TemplateMilitary>(unitId);
				win.SetIconAndText(unit.icon, unit.discription);
			}
		}
		else if (id == WindowID.WindowID_Guidance7)
		{
			UIGuidance7 win = Show<UIGuidance7>(id);
			if (win != null)
			{
				TemplateMilitary boss = CSVManager.GetInstance().GetData<TemplateMilitary>(ModelBattlefield.Instance.modelCastle.GetBossId());
				win.SetIcon(boss.icon);
				win.SetWindowText(boss.discription);
			}
		}
		// The bomb lesson throws three of the first missile, so it waits until the player holds three.
		else if (id != WindowID.WindowID_Guidance5
			|| ((UIGame)UIManager.GetInstance().GetGameWindow(WindowID.WindowID_Game)).attackItemTable.missileList[0].GetCount() >= 3)
		{
			Show<UIBaseWindow>(id);
		}
	}

	private void MissileExplodeHandler(params object[] objs)
	{
		UIGuidance5 win = UIManager.GetInstance().GetGameWindow(WindowID.WindowID_Guidance5) as UIGuidance5;
		if (win != null && win.gameObject.activeSelf)
		{
			win.ShowThird();
		}
	}

	// Runs after CtrScreenBeClick has deployed (it comes first in the battle list).
	private void DeployHandler(params object[] objs)
	{
		int level = LevelManager.Instance.SelSmallLevel;
		int id = ModelBattlefield.Instance.AttackID;
		if (_runOutShown || level != RunOutLevel || level != LevelManager.Instance.ActiveLevel
			|| ManagerBattlefield.Instance.GetState != GameState.GS_Game_Play
			|| !ConstantFun.IsMilitary(id) || ModelBattlefield.Instance.modelInventory.GetCount(id) > 0)
		{
			return;
		}
		_runOutShown = true;
		Show<UIBaseWindow>(WindowID.WindowID_Guidance10);
	}

	// Shows a window and hands it back; null when its prefab is not there.
	private static T Show<T>(WindowID id) where T : UIBaseWindow
	{
		UIManager.GetInstance().ShowWindow(id);
		return UIManager.GetInstance().GetGameWindow(id) as T;
	}

	// The unit that the previous level's castle unlocks is new on this level; 0 when there is none.
	private static int NewMilitary(int level)
	{
		TemplateCastleMap map = CSVManager.GetInstance().GetData<TemplateCastleMap>(999 + level);
		return map == null || map.unlock == string.Empty ? 0 : int.Parse(map.unlock);
	}
}
