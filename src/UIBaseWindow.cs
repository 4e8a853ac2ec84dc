/*
 * Base of every window. Awake runs InitWindowOnAwake and then registers the window with UIManager
 * by its windowID. ShowWindow activates the object, HideWindow deactivates it and runs the action.
 * IsLock is held while a window animates, and UIManager leaves a locked window alone.
 */
using System;
using UnityEngine;

public class UIBaseWindow : MonoBehaviour
{
    public WindowID windowID;
    public UIWindowData windowData = new UIWindowData();
    public bool IsLock;

    private BoolDelegate _returnPreLogic;

    protected void Awake()
    {
        InitWindowOnAwake();
        UIManager.GetInstance().AddWindow(this);
    }

    public virtual void InitWindowOnAwake()
    {
    }

    public virtual void InitWindowData()
    {
    }

    public virtual void ShowWindow()
    {
        gameObject.SetActive(true);
    }

    public virtual void HideWindow(Action action = null)
    {
        gameObject.SetActive(false);
        if (action != null)
        {
            action();
        }
    }

    public void RegisterReturnLogic(BoolDelegate logic)
    {
        _returnPreLogic = logic;
    }

    /// <summary>
    /// Runs the logic the back key takes on this window; false when it has none.
    /// </summary>
    public bool ReturnPre()
    {
        return _returnPreLogic != null && _returnPreLogic();
    }
}
