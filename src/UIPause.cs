/*
 * Runs the in-battle pause popup. InitWindowOnAwake looks up child widgets by path and wires their
 * clicks. ShowWindow refreshes the toggle sprites and the level label, then plays a scale tween,
 * and HideWindow plays that tween backwards before deactivating. IsLock is raised at the start of
 * either tween and cleared only in its finish callback. Music and sound choices live in
 * PlayerPrefs under "MusicSet" and "SoundSet", so they persist and are shared with any other
 * screen that reads those keys.
 */
using System;
using UnityEngine;
using Core.AudioManager;
using Core.Log;
using Core.MVC;

public class UIPause : UIBaseWindow, IWindowAnimation
{
    /// <summary>
    /// Fetched lazily from this object the first time either animation runs.
    /// </summary>
    private TweenScale twScale;
    private GameObject continueGame;
    private GameObject restartGame;
    private GameObject returnMap;
    private UIButton btnMusic;
    private UIButton btnSound;
    private UILabel levelCount;

    public UIPause()
    {

    }

    public override void InitWindowOnAwake()
    {
        windowID = WindowID.WindowID_Pause;
        base.InitWindowOnAwake();
        InitWindowData();

        continueGame = GameUtility.FindDeepChild(gameObject, "Center/Continue").gameObject;
        restartGame = GameUtility.FindDeepChild(gameObject, "Center/Restart").gameObject;
        returnMap = GameUtility.FindDeepChild(gameObject, "Center/Return").gameObject;

        btnMusic = GameUtility.FindDeepChild<UIButton>(gameObject, "Center/BtnMusic");
        btnSound = GameUtility.FindDeepChild<UIButton>(gameObject, "Center/BtnSound");
        levelCount = GameUtility.FindDeepChild<UILabel>(gameObject, "Center/Level");

        // Time.timeScale is global and survives scene loads, so every exit path sets it back to 1
        // before leaving the menu.
        UIEventListener.Get(continueGame).onClick = (gGo) =>
        {
            Time.timeScale = 1.0f;
            ManagerBattlefield.Instance.NextState = GameState.GS_Game_Play;
            UIManager.GetInstance().HideWindow(WindowID.WindowID_Pause, null);
        };

        UIEventListener.Get(restartGame).onClick = (gGo) =>
        {
            Time.timeScale = 1.0f;
            ManagerBattlefield.Instance.Restart();
            NotifyManager.RaiseEvent(EventTypes.ChangeSceneBegin, SceneNames.SceneBattlefield);
        };

        UIEventListener.Get(returnMap).onClick = (gGo) =>
        {
            Time.timeScale = 1.0f;
            NotifyManager.RaiseEvent(EventTypes.ReturnMap);
        };

        // A missing key reads as 1, and any positive value flips to 0 while 0 flips to 1, so the
        // first tap on a fresh install stores 0. The sprite is refreshed right away from the
        // stored value.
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
        base.ShowWindow();
        IsLock = true;
        UpdateSoundBtn();
        // Shows the zero-based SelSmallLevel plus one, so index 0 appears as 1.
        levelCount.text = string.Format("第{0}关", LevelManager.Instance.SelSmallLevel + 1);

        EnterAnimation(() =>
        {
            IsLock = false;
        });
    }

    /// <summary>
    /// Deactivation and the caller's action wait until the reverse tween finishes, so the action
    /// runs after the popup has left the screen.
    /// </summary>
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
        if (twScale == null)
        {
            twScale = gameObject.GetComponent<TweenScale>();
        }
        twScale.PlayForward();
        // NGUI's EventDelegate.Set replaces any callback already on onFinished, so only the latest
        // enter or quit callback fires.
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

    public void ResetAnimation()
    {
        if (twScale != null)
        {
            twScale.ResetToBeginning();
        }
    }

    /// <summary>
    /// A positive stored value picks "icon_17" and zero or less picks "icon_9". Called on show and
    /// after each toggle, so the sprites always match the stored setting.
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
}
