/* Leaves the battle for the level map (ReturnMap): the battle is torn down and the level scene loaded. */
using Core.Asset;
using Core.MVC;

public class CtrExitGame : Controller
{
	public override void RegistEventHandle()
	{
		AddEventHandler(EventTypes.ReturnMap, ReturnMapHandle);
	}

	private void ReturnMapHandle(params object[] objs)
	{
		ModelBattlefield.Instance.DestorySelf();
		ManagerController.Instance.ReleaseCTR((int)Tm.Core.GameScene.Battle);
		AssetPrefabFactory.Instance.Clean();
		NotifyManager.RaiseEvent(EventTypes.ChangeSceneBegin, SceneNames.SceneLevel);
	}
}
