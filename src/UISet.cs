/*
 * Runs the settings popup: two buttons toggle the "MusicSet" and "SoundSet" PlayerPrefs flags, and
 * a return button closes the window through UIManager. Showing refreshes both sprites and plays a
 * scale tween. Hiding plays the tween backwards, then deactivates the object and runs the caller's
 * action. IsLock is held for the length of each tween, and the DoNothing show mode leaves other
 * windows as they are.
 */
using System;
using UnityEngine;
using Core.AudioManager;
using Core.Log;
using Core.MVC;

public class UISet : UIBaseWindow, IWindowAnimation
{
    private TweenScale twScale;
    private UIButton btnMusic;
    private UIButton btnSound;
    private GameObject btnClose;

    public UISet()
    {

    }

    public override void InitWindowOnAwake()
    {
        windowID = WindowID.WindowID_Set;
        base.InitWindowOnAwake();
        InitWindowData();

        btnMusic = GameUtility.FindDeepChild<UIButton>(gameObject, "Center/BtnMusic");
        btnSound = GameUtility.FindDeepChild<UIButton>(gameObject, "Center/BtnSound");
        btnClose = GameUtility.FindDeepChild(gameObject, "Center/Return").gameObject;

        // A missing key reads as 1, a positive value becomes 0 and 0 becomes 1, and then the
        // sprite is updated from the stored value.
        UIEventListener.Get(btnMusic.gameObject).onClick = (go) =>
        {
            int v = PlayerPrefs.GetInt("MusicSet", 1);
            v = (v > 0 ? 0 : 1);
            PlayerPrefs.SetInt("MusicSet", v);
            UpdateSoundBtn();
        };

        UIEventListener.Get(btnSound.gameObject).onClick = (go) =>
        {
            int v = PlayerPrefs.GetInt("SoundSet", 1);
            v = (v > 0 ? 0 : 1);
            PlayerPrefs.SetInt("SoundSet", v);
            UpdateSoundBtn();
        };

        // Closing goes through UIManager rather than calling HideWindow directly, and passes no
        // follow-up action.
        UIEventListener.Get(btnClose).onClick = (go) =>
        {
            UIManager.GetInstance().HideWindow(WindowID.WindowID_Set, null);
        };
    }

    public override void InitWindowData()
    {
        base.InitWindowData();

        windowData.windowType = UIWindowType.PopUp;
        windowData.showMode = UIWindowShowMode.DoNothing;
        windowData.colliderMode = UIWindowColliderMode.WithBg;
    }

    public override void ShowWindow()
    {
        base.ShowWindow();
        IsLock = true;
        UpdateSoundBtn();

        EnterAnimation(() =>
        {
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

    /// <summary>
    /// A positive stored value picks "icon_17", otherwise "icon_9". Run on every show, so a change
    /// made on another screen is reflected here.
    /// </summary>
    private void UpdateSoundBtn()
    {
        if (PlayerPrefs.GetInt("MusicSet", 1) > 0)
        {
            btnMusic.normalSprite = "icon_17";
        }
        else
        {
            btnMusic.normalSprite = "icon_9";
        }

        if (PlayerPrefs.GetInt("SoundSet", 1) > 0)
        {
            btnSound.normalSprite = "icon_17";
        }
        else
        {
            btnSound.normalSprite = "icon_9";
        }
    }

    public void EnterAnimation(EventDelegate.Callback onComplete)
    {
        if (twScale == null)
        {
            twScale = gameObject.GetComponent<TweenScale>();
        }
        twScale.PlayForward();
        // EventDelegate.Set replaces earlier onFinished callbacks, so a quick show then hide keeps
        // only the last completion.
        EventDelegate.Set(twScale.onFinished, onComplete);
    }

    public void QuitAnimation(EventDelegate.Callback onComplete)
    {
        if (twScale == null)
        {
            twScale = gameObject.GetComponent<TweenScale>();
        }
        twScale.PlayReverse();
        EventDelegate.Set(twScale.onFinished, onComplete);
    }

    /// <summary>
    /// No effect before the first animation, since twScale is cached lazily.
    /// </summary>
    public void ResetAnimation()
    {
        if (twScale != null)
        {
            twScale.ResetToBeginning();
        }
    }
}
