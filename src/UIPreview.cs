/*
 * Fades in the intro screen's background with a TweenAlpha and, once the fade finishes, raises
 * UnitStartTalk with the argument "10000". The window hides other windows when shown.
 */
using UnityEngine;
using Core.Asset;
using Core.MVC;

public class UIPreview : UIBaseWindow, IWindowAnimation
{
    private TweenAlpha twAlpha;
    private GameObject objAni;

    public UIPreview()
    {

    }

    public override void InitWindowOnAwake()
    {
        windowID = WindowID.WindowID_Preview;
        base.InitWindowOnAwake();
        InitWindowData();

        // The tween is read from this child, not the window root, so the "background" child must
        // carry a TweenAlpha.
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

        // The talk event fires only after the fade completes, not when the window opens.
        EnterAnimation(() =>
        {
            NotifyManager.RaiseEvent(EventTypes.UnitStartTalk, "10000");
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

    public void QuitAnimation(EventDelegate.Callback onComplete)
    {
        if (twAlpha == null)
        {
            twAlpha = objAni.GetComponent<TweenAlpha>();
        }
        twAlpha.PlayReverse();
        EventDelegate.Set(twAlpha.onFinished, onComplete);
    }

    /// <summary>
    /// Does nothing until an animation has run once, since the tween is looked up lazily.
    /// </summary>
    public void ResetAnimation()
    {
        if (twAlpha != null)
        {
            twAlpha.ResetToBeginning();
        }
    }
}
