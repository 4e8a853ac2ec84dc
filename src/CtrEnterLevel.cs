/*
 * Enters a level: EnterLevel carries the castle map id (1000 + level). The battle model is set up on
 * that map, the battle controllers start and the battlefield scene is loaded.
 */
using Core.MVC;

public class CtrEnterLevel : Controller
{
	public override void RegistEventHandle()
	{
		AddEventHandler(EventTypes.EnterLevel, EnterLevelHandle);
	}

	private void EnterLevelHandle(params object[] objs)
	{
		// Until the first level is won, the comic comes first; its end enters map 1000.
		if ((int)objs[0] == 1000 && LevelManager.Instance.ActiveLevel == 0)
		{
			UIManager.GetInstance().ShowWindow(WindowID.WindowID_Manhua1);
			return;
		}
		ModelBattlefield.Instance.Init(objs[0].ToString());
		ManagerController.Instance.InitCTR((int)Tm.Core.GameScene.Battle);
		NotifyManager.RaiseEvent(EventTypes.ChangeSceneBegin, SceneNames.SceneBattlefield);
	}
}
