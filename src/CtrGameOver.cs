/*
 * Ends the battle, once: when the core room is destroyed (CoreDestory also counts the destroyed
 * building and refreshes the goals), when the countdown runs out (TimeOut), or when the attackers are
 * spent: every unit picked has been sent (InventoryExhausted) and none of them, nor any missile, is
 * still in the field (AttackItemClear).
 */
using Core.MVC;

public class CtrGameOver : Controller
{
	private bool _gameOver;
	private bool _inventoryExhausted;

	public override void RegistEventHandle()
	{
		_gameOver = false;
		_inventoryExhausted = false;
		AddEventHandler(EventTypes.CoreDestory, CoreDestoryHandle);
		AddEventHandler(EventTypes.TimeOut, TimeOutHandle);
		AddEventHandler(EventTypes.AttackItemClear, AttackItemClearHandle);
		AddEventHandler(EventTypes.InventoryExhausted, InventoryExhaustedHandle);
	}

	private void CoreDestoryHandle(params object[] objs)
	{
		ModelCastle castle = ModelBattlefield.Instance.modelCastle;
		castle.CoreDestory((string)objs[0], (BuildingTypes)objs[1]);

		UIGame game = UIManager.GetInstance().GetGameWindow(WindowID.WindowID_Game) as UIGame;
		if (game != null)
		{
			game.GameTarget.UpdateCastleInfo();
		}

		if (castle.RoomCoreDestory)
		{
			GameOver();
		}
	}

	private void TimeOutHandle(params object[] objs)
	{
		GameOver();
	}

	private void AttackItemClearHandle(params object[] objs)
	{
		if (_inventoryExhausted)
		{
			GameOver();
		}
	}

	private void InventoryExhaustedHandle(params object[] objs)
	{
		_inventoryExhausted = true;
		if (ModelBattlefield.Instance.modelMilitary.IsAttackItemClear)
		{
			GameOver();
		}
	}

	private void GameOver()
	{
		if (_gameOver)
		{
			return;
		}
		_gameOver = true;
		// The first win of the first level plays the second comic, whose end ends the battle.
		if (ModelBattlefield.Instance.modelCastle.RoomCoreDestory && ModelBattlefield.Instance.CurMapID == "1000"
			&& LevelManager.Instance.ActiveLevel == 0)
		{
			UIManager.GetInstance().ShowWindow(WindowID.WindowID_Manhua2);
			return;
		}
		ManagerBattlefield.Instance.NextState = GameState.GS_Game_Over;
	}
}
