/*
 * Sets up and runs one battle. Awake publishes the singleton and builds the ViewBattlefield, the
 * map prefab and the music. NextState queues a GameState that Update applies on the following
 * frame: play and pause set Time.timeScale, and game over tells the view and shows the unlock or
 * result window two seconds later. NextLevel and Restart rebuild the model and battle controllers,
 * and the view accessors return neutral values outside the play state.
 */
using UnityEngine;
using Core.MVC;
using Core.Asset;
using Core.CSV;

public class ManagerBattlefield : MonoBehaviour  
{
	private static ManagerBattlefield _instance;
	private GameObject _viewBattle;
	
	public static ManagerBattlefield Instance { get { return _instance; } }
		
	private bool mGameOver;
	private int mLevel;

	void Awake()
	{
		_instance = this;
		_instance.Init();
		
		//game initial step
		mState = GameState.GS_Select_AttackItem;
	}
	
	void Start () 
	{
	}

	public void Init()
	{
		_viewBattle = new GameObject("ViewBattlefield");	
		_viewBattle.transform.parent = transform;
		ViewBattlefield view = _viewBattle.AddComponent<ViewBattlefield>();
		view.Init(ModelBattlefield.Instance);
		
		// Map "2000" gets BackGround3; every other map id uses BackGround2.
		string mapModelId = "BackGround/Prefab/BackGround2";
		if (ModelBattlefield.Instance.CurMapID == "2000"){
			mapModelId = "BackGround/Prefab/BackGround3";
		}
		GameObject resultObj = AssetPrefabFactory.Instance.GetAsset(mapModelId);
		resultObj.transform.parent = transform;
		
		mLevel = LevelManager.Instance.SelSmallLevel;
		
		ManagerAudio.Instance.PlayBG("combat_music");
	}

	public void NextLevel()
	{
		// Capped at 50, so NextLevel from level 49 or from level 50 both load level 50, with model
		// id "1050".
		mLevel += 1;
		if(mLevel>=50)
			mLevel = 50;
		LevelManager.Instance.SelSmallLevel = mLevel;
		
		mGameOver = false;
		int levelNum = mLevel+1000;
		
		// Teardown runs before rebuild: the model and controllers are released and the prefab
		// cache is cleared, then the model is re-initialised with the new id before the
		// controllers start on it.
		ModelBattlefield.Instance.DestorySelf();
		ManagerController.Instance.ReleaseCTR((int)Tm.Core.GameScene.Battle);
		AssetPrefabFactory.Instance.Clean();
		ModelBattlefield.Instance.Init(levelNum.ToString());
		ManagerController.Instance.InitCTR((int)Tm.Core.GameScene.Battle);
	}
	
	public void Restart()
	{
		mGameOver = false;
		int levelNum = mLevel+1000;

		ModelBattlefield.Instance.DestorySelf();
		ManagerController.Instance.ReleaseCTR((int)Tm.Core.GameScene.Battle);
		AssetPrefabFactory.Instance.Clean();
		ModelBattlefield.Instance.Init(levelNum.ToString());
		ManagerController.Instance.InitCTR((int)Tm.Core.GameScene.Battle);
	}
	
	private void GameOver()
	{
		mGameOver = true;
		
		ViewBattlefield viewBattle = _viewBattle.GetComponent<ViewBattlefield>();
		if(viewBattle == null)
			return;
		
		viewBattle.GameOver();
		Invoke("ShowResult",2.0f);
	}
	
	private void ShowResult()
	{
		ManagerController.Instance.ReleaseCTR((int)Tm.Core.GameScene.Battle);
        // The unlock window replaces the result window only when three things hold: the core room
        // was destroyed, the castle names a unit to unlock, and the level played is the active
        // one.
        if (ModelBattlefield.Instance.modelCastle.RoomCoreDestory && ModelBattlefield.Instance.modelCastle.UnlockMilitary() != string.Empty &&
            LevelManager.Instance.SelSmallLevel == LevelManager.Instance.ActiveLevel)
        {
            UIManager.GetInstance().ShowWindow(WindowID.WindowID_Unlock);

            string id = ModelBattlefield.Instance.modelCastle.UnlockMilitary();
            TemplateMilitary templateMilitary = CSVManager.GetInstance().GetData<TemplateMilitary>(id);
            if (templateMilitary != null)
            {
                UIUnlock window = (UIUnlock)UIManager.GetInstance().GetGameWindow(WindowID.WindowID_Unlock);
                window.SetIcon(templateMilitary.icon, templateMilitary.name);
            }
        }
        else
        {
            UIManager.GetInstance().ShowWindow(WindowID.WindowID_Result);
        }
	}

	public bool IsGameOver { get{return mGameOver;} }
	private GameState mState;
	
	private GameState next_step;
	public GameState NextState { set{ next_step = value; } }
	public GameState GetState { get { return mState; } }
	
	void Update() 
	{
		// A queued state is applied once and then cleared, so setting NextState several times
		// within a frame keeps only the last value.
		if(next_step!=GameState.GS_NONE)
		{
			switch(next_step)
			{
				case GameState.GS_Game_Play:
					Time.timeScale = 1.0f;
					break;
				case GameState.GS_Game_Over:
					GameOver();
					break;
				case GameState.GS_Game_Pause:
					Time.timeScale = 0.0f;
					break;
			}
			mState = next_step;
			next_step = GameState.GS_NONE;
		}
	}
	
	
	//微视图暴露接口
	public int GetMilitaryLifeCount(string unitId)
	{
		if(mState != GameState.GS_Game_Play)
			return 0;
		
		ViewBattlefield viewBattle = _viewBattle.GetComponent<ViewBattlefield>();
		if(viewBattle == null)
			return 0;
		
		return viewBattle.GetMilitaryLifeCount(unitId);
	}
	
	public void MilitaryFlee(Vector3 pos)
	{
		if(mState != GameState.GS_Game_Play)
			return;
		
		ViewBattlefield viewBattle = _viewBattle.GetComponent<ViewBattlefield>();
		if(viewBattle == null)
			return;
		
		viewBattle.Flee(pos);
	}
	
	//获得城堡的坐标
	public Vector3 GetCastlePos(string id)
	{
		ViewBattlefield viewBattle = _viewBattle.GetComponent<ViewBattlefield>();
		if(viewBattle == null)
			return Vector3.zero;
		
		return viewBattle.GetCastlePos(id);
	}

	public bool IsMouseOverUI {
		get { 
			Vector3 v3 = Input.mousePosition;
			// Any NGUI collider under the pointer counts as UI. The raycast also overwrites
			// UICamera.lastHit.
			GameObject hitObj =  UICamera.Raycast(v3, out UICamera.lastHit) ? UICamera.lastHit.collider.gameObject : null;
			if(hitObj != null)
			{
				return true;
			}
			return false;
		}
	}

	// 城堡被攻击，抖动
	public void EnableShake()
	{
		// Needs an ObjectShake on this GameObject. At its default decrease rate, 0.5 is about half
		// a second of shaking, and 0.7 is the jitter radius.
		ObjectShake os = gameObject.GetComponent<ObjectShake>();
		os.Init(0.5f,0.7f);
	}
}
