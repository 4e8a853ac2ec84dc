/*
 * Keeps each scene's controllers in a map keyed by scene id. Init builds all the lists, and
 * InitCTR and ReleaseCTR start or stop every controller of one scene in list order. Init must run
 * first, because both of those index the map directly.
 */
using UnityEngine;
using System.Collections.Generic;
using Core.MVC;

public class ManagerController
{
	private static ManagerController _instance;

	public static ManagerController Instance{
		get{
			if(_instance == null){
				_instance = new ManagerController();
			}
			return _instance;
		}
	}

	public void Init()
	{
		// Calling Init again replaces the map with new controller instances.
		_controllerMap = new Dictionary<int, List<Controller>>();
		
		InstanceMainSceneCTR();
	}
	private Dictionary<int,List<Controller>> _controllerMap;
	
	// 初始场景
	private void InstanceMainSceneCTR()
	{
		List<Controller> ctrMain = new List<Controller>();
		ctrMain.Add(new CtrEnterLevel());
		ctrMain.Add(new CtrScreenChange());
		
		List<Controller> ctrBattle = new List<Controller> ();
		ctrBattle.Add(new CtrAttackIDChange());
		ctrBattle.Add(new CtrBulletHitUnit());
		ctrBattle.Add(new CtrMissileExplode());
		ctrBattle.Add(new CtrScreenBeClick());
		ctrBattle.Add(new CtrGuidance());
		ctrBattle.Add(new CtrUnitAttack());
		ctrBattle.Add(new CtrMagicAttack());
		ctrBattle.Add(new CtrUnitPunchAttack());
		ctrBattle.Add(new CtrUnitBeAttacked());
		ctrBattle.Add(new CtrGameOver());
		ctrBattle.Add(new CtrExitGame());
		ctrBattle.Add(new CtrSpoilsChange());
		
		// Preview gets its own instances, even of classes the battle list also uses, so releasing
		// one scene does not touch the other scene's objects.
		List<Controller> ctrPreview = new List<Controller>();
		ctrPreview.Add(new CtrBulletHitUnit());
		ctrPreview.Add(new CtrMissileExplode());
		ctrPreview.Add(new CtrUnitAttack());
		ctrPreview.Add(new CtrUnitPunchAttack());
		ctrPreview.Add(new CtrUnitBeAttacked());
		ctrPreview.Add(new CtrGamePreview());

		_controllerMap.Add((int)Tm.Core.GameScene.Main, ctrMain);
		_controllerMap.Add((int)Tm.Core.GameScene.Battle, ctrBattle);
		_controllerMap.Add((int)Tm.Core.GameScene.Preview, ctrPreview);
	}
	
	//初始化某个场景的所有控制器
	public void InitCTR(int sceneID)
	{
		// An id that is not in the map throws KeyNotFoundException.
		for (int i = 0; i < _controllerMap[sceneID].Count; i++) 
		{
			_controllerMap[sceneID][i].Init();
		}
	}
	
	//释放某个场景的所用的控制器
	public void ReleaseCTR(int sceneID)
	{
		for (int i = 0; i < _controllerMap[sceneID].Count; i++) 
		{
			_controllerMap[sceneID][i].Release();
		}
	}
}
