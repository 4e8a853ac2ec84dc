/*
 * Shows the end-of-battle popup. It fills BattleResult with the finished-goal count, copies the
 * HUD goal panel into its own layout, decides whether next-level is offered, and slides the
 * "Battle" panel in with a TweenPosition. The reward appears only after the slide finishes, and
 * IsLock covers the whole slide. Each button leads to a scene change: return goes to the level
 * scene after tearing down the battle, while next level and restart reload the battlefield scene
 * after updating ManagerBattlefield.
 */
using System;
using UnityEngine;
using Core.AudioManager;
using Core.Log;
using Core.MVC;
using Core.Asset;

public class UIResult : UIBaseWindow, IWindowAnimation
{
    private TweenPosition twPosition;
    private GameObject objAnimation;
    private BattleResult battleResult;
    private GameObject btnReturn;
    private GameObject btnNextLevel;
    private GameObject btnRestart;
    private Transform gameTarget;
    /// <summary>
    /// Clone of the HUD goal panel made in ShowWindow, kept so the next show can destroy it first.
    /// </summary>
    private Transform gameTargetCopy;

    public UIResult()
    {

    }

    public override void InitWindowOnAwake()
    {
        windowID = WindowID.WindowID_Result;
        base.InitWindowOnAwake();
        InitWindowData();

        objAnimation = GameUtility.FindDeepChild(gameObject, "Battle").gameObject;
        battleResult = objAnimation.GetComponent<BattleResult>();
        // BattleResult is set up once here, before any Show call.
        battleResult.InitOnAwake();
        btnReturn = GameUtility.FindDeepChild(gameObject, "Battle/BtnReturn").gameObject;
        btnNextLevel = GameUtility.FindDeepChild(gameObject, "Battle/NextLevel").gameObject;
        btnRestart = GameUtility.FindDeepChild(gameObject, "Battle/Restart").gameObject;
        gameTarget = GameUtility.FindDeepChild(gameObject, "Battle/GameTarget");

        UIEventListener.Get(btnReturn).onClick = (go) =>
        {
            // Teardown order is model, controller release, prefab cleanup, then the scene event.
            ModelBattlefield.Instance.DestorySelf();
            ManagerController.Instance.ReleaseCTR((int)Tm.Core.GameScene.Battle);
            AssetPrefabFactory.Instance.Clean();
            NotifyManager.RaiseEvent(EventTypes.ChangeSceneBegin, SceneNames.SceneLevel);
        };

        UIEventListener.Get(btnNextLevel).onClick = (go) =>
        {
            ManagerBattlefield.Instance.NextLevel();
            NotifyManager.RaiseEvent(EventTypes.ChangeSceneBegin, SceneNames.SceneBattlefield);
        };

        UIEventListener.Get(btnRestart).onClick = (go) =>
        {
            ManagerBattlefield.Instance.Restart();
            NotifyManager.RaiseEvent(EventTypes.ChangeSceneBegin, SceneNames.SceneBattlefield);
        };
    }

    public override void InitWindowData()
    {
        base.InitWindowData();

        windowData.windowType = UIWindowType.PopUp;
        windowData.showMode = UIWindowShowMode.NeedBack;
        windowData.colliderMode = UIWindowColliderMode.WithBg;
    }

    public override void ShowWindow()
    {
        // Rewinds the slide so each show starts from the tween's start position. On the first show
        // the tween is not yet cached, so this does nothing.
        ResetAnimation();
        base.ShowWindow();      
        
        UIGame war=(UIGame)UIManager.GetInstance().GetGameWindow(WindowID.WindowID_Game);
        battleResult.Show(war.GameTarget.GetTargetFinishCount());
        
        // Offered only if the castle core was destroyed and another level exists: SelSmallLevel 4
        // with GetMaxLevel 5 shows the button, and at 5 it is hidden.
        btnNextLevel.SetActive(ModelBattlefield.Instance.modelCastle.RoomCoreDestory && (LevelManager.Instance.SelSmallLevel < LevelManager.Instance.GetMaxLevel()));
        IsLock = true;

        // Destroying the previous copy keeps exactly one copy under gameTarget across repeated
        // shows.
        if (gameTargetCopy != null)
        {
            UnityEngine.Object.DestroyObject(gameTargetCopy.gameObject);
        }
        // GameObject.Find only returns active objects, so the HUD goal panel must be active when
        // the window shows.
        Transform objCopySource = GameObject.Find("TopRight/GameTarget").transform;
        gameTargetCopy = UnityEngine.Object.Instantiate(objCopySource) as Transform;
        gameTargetCopy.parent = gameTarget;
        // The copy is centred on gameTarget and takes its rotation and scale.
        gameTargetCopy.localPosition = Vector3.zero;
        gameTargetCopy.localRotation = gameTarget.localRotation;
        gameTargetCopy.localScale = gameTarget.localScale;

        // Hides the HUD original so only the copy is seen.
        war.GameTarget.gameObject.SetActive(false);

        EnterAnimation(() =>
        {
            // Reward display waits for the slide-in to finish.
            battleResult.ShowReward();
            IsLock = false;
        });
    }

    public override void HideWindow(System.Action action)
    {
        IsLock = true;

        QuitAnimation(() =>
        {
            IsLock = false;
            NGUITools.SetActive(gameObject, false);
            if (action != null)
            {
                action();
            }
        });
    }

    public void EnterAnimation(EventDelegate.Callback onComplete)
    {
        if (twPosition == null)
        {
            twPosition = objAnimation.GetComponent<TweenPosition>();
        }
        twPosition.PlayForward();
        EventDelegate.Set(twPosition.onFinished, onComplete);
    }

    public void QuitAnimation(EventDelegate.Callback onComplete)
    {
        if (twPosition == null)
        {
            twPosition = objAnimation.GetComponent<TweenPosition>();
        }
        twPosition.PlayReverse();
        EventDelegate.Set(twPosition.onFinished, onComplete);
    }

    public void ResetAnimation()
    {
        if (twPosition != null)
        {
            twPosition.ResetToBeginning();
        }
    }
}
