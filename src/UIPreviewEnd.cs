/*
 * Plays the ending fade and, when it finishes, tears down the battle and starts loading the level
 * scene. It offers the same animation methods as the other windows but does not declare
 * IWindowAnimation, and only EnterAnimation is used here.
 */
using UnityEngine;
using Core.Asset;
using Core.MVC;

public class UIPreviewEnd : UIBaseWindow
{
    private TweenAlpha twAlpha;
    private GameObject objAni;

    public UIPreviewEnd()
    {

    }

    public override void InitWindowOnAwake()
    {
        windowID = WindowID.WindowID_PreviewEnd;
        base.InitWindowOnAwake();
        InitWindowData();

        objAni = GameUtility.FindDeepChild(gameObject, "background").gameObject;
    }

    public override void InitWindowData()
    {
        base.InitWindowData();

        windowData.windowType = UIWindowType.Normal;
        windowData.showMode = UIWindowShowMode.HideOther;
        windowData.colliderMode = UIWindowColliderMode.Normal;
    }

    public override void ShowWindow()
    {
        base.ShowWindow();

        // Teardown runs in this order: battlefield model, controller release, prefab factory
        // cleanup, then the scene change event, so the new scene begins only after battle objects
        // are released.
        EnterAnimation(() =>
        {
            ModelBattlefield.Instance.DestorySelf();
            ManagerController.Instance.ReleaseCTR((int)Tm.Core.GameScene.Preview);
            AssetPrefabFactory.Instance.Clean();
            NotifyManager.RaiseEvent(EventTypes.ChangeSceneBegin, SceneNames.SceneLevel);
        });
    }

    public void EnterAnimation(EventDelegate.Callback onComplete)
    {
        if (twAlpha == null)
        {
            twAlpha = objAni.GetComponent<TweenAlpha>();
        }
        twAlpha.PlayForward();
        EventDelegate.Set(twAlpha.onFinished, onComplete);
    }

    /// <summary>
    /// Reverses the fade, with the tween found lazily on the "background" child.
    /// </summary>
    public void QuitAnimation(EventDelegate.Callback onComplete)
    {
        if (twAlpha == null)
        {
            twAlpha = objAni.GetComponent<TweenAlpha>();
        }
        twAlpha.PlayReverse();
        EventDelegate.Set(twAlpha.onFinished, onComplete);
    }

    public void ResetAnimation()
    {
        if (twAlpha != null)
        {
            twAlpha.ResetToBeginning();
        }
    }
}
