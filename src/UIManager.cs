/*
 * Shows and hides the windows by WindowID. It lives on the "UIRoot" object, kept across scene loads
 * and made again when it is gone. A window registers itself, hidden, when it wakes; one not yet
 * registered is loaded from Resources "UserInterface/Prefab/UI<name>" (WindowID_MainMenu ->
 * UIMainMenu) under the root. HideOther hides the other shown normal windows, NeedBack shows again
 * the window it covered when it is hidden. The back key runs the return logic of the top shown
 * window that is not fixed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps three collections: every registered window by id, the shown windows in order with the most
/// recently shown last (the top), and, for each NeedBack window, the window that was on top when it
/// opened. ShowWindow loads a missing window, skips a locked or already shown one unless forced,
/// applies its show mode and moves it to the top. HideWindow drops a window from the list, and the
/// window's own HideWindow then runs a callback that re-shows the saved window before the caller's
/// action. The shown list is pruned each time it is queried, so a window deactivated elsewhere
/// counts as hidden.
/// </summary>
public class UIManager : MonoBehaviour
{
    private static UIManager _instance;

    private Dictionary<WindowID, UIBaseWindow> _allWindows = new Dictionary<WindowID, UIBaseWindow>();
    private List<UIBaseWindow> _shownWindows = new List<UIBaseWindow>();
    private Dictionary<WindowID, UIBaseWindow> _backWindows = new Dictionary<WindowID, UIBaseWindow>();

    public static UIManager GetInstance()
    {
        if (_instance == null)
        {
            GameObject root = new GameObject("UIRoot");
            DontDestroyOnLoad(root);
            _instance = root.AddComponent<UIManager>();
        }
        return _instance;
    }

    public float SceneWight
    {
        get { return Screen.width; }
    }

    public float SceneHeight
    {
        get { return Screen.height; }
    }

    public void AddWindow(UIBaseWindow window)
    {
        // A second window with the same windowID replaces the first in the table.
        _allWindows[window.windowID] = window;
        window.gameObject.SetActive(false);
        // Only a root object can be kept across loads; a window under another parent lives as long
        // as that parent does.
        if (window.transform.parent == null)
        {
            DontDestroyOnLoad(window.gameObject);
        }
    }

    public void LoadFinish()
    {
        ShowWindow(WindowID.WindowID_MainMenu);
    }

    public UIBaseWindow GetGameWindow(WindowID id)
    {
        UIBaseWindow window;
        // A destroyed window compares equal to null in Unity, so its stale entry counts as
        // missing.
        if (_allWindows.TryGetValue(id, out window) && window != null)
        {
            return window;
        }
        return null;
    }

    public void ShowWindow(WindowID id, ShowWindowData data = null)
    {
        UIBaseWindow window = GetGameWindow(id);
        if (window == null)
        {
            window = LoadWindow(id);
        }
        if (window == null || window.IsLock)
        {
            return;
        }
        bool shown = IsShown(window);
        // An already shown window is left as it is unless forceResetWindow is set; a forced
        // re-show runs the mode handling again and moves the window to the top.
        if (shown && (data == null || !data.forceResetWindow))
        {
            return;
        }

        if (window.windowData.showMode == UIWindowShowMode.HideOther)
        {
            // Iterates over a copy because HideWindow removes entries from the list; Fixed and
            // other non-Normal windows stay shown.
            foreach (UIBaseWindow other in _shownWindows.ToArray())
            {
                if (other != window && other.windowData.windowType == UIWindowType.Normal)
                {
                    HideWindow(other.windowID);
                }
            }
        }
        else if (window.windowData.showMode == UIWindowShowMode.NeedBack && !shown)
        {
            // Saved only on a first show, so a forced re-show keeps the original back window.
            // TopWindow is null when nothing is shown.
            _backWindows[id] = TopWindow();
        }

        // Remove followed by Add moves an already shown window to the end, which the back key and
        // TopWindow treat as the top.
        _shownWindows.Remove(window);
        _shownWindows.Add(window);
        window.ShowWindow();
    }

    public void HideWindow(WindowID id, Action onHidden = null)
    {
        UIBaseWindow window = GetGameWindow(id);
        if (window == null || window.IsLock || !IsShown(window))
        {
            return;
        }
        _shownWindows.Remove(window);

        UIBaseWindow back;
        // The back entry is taken out here, so it is used only once; it is re-shown only if it has
        // not been shown again in the meantime.
        _backWindows.TryGetValue(id, out back);
        _backWindows.Remove(id);
        window.HideWindow(() =>
        {
            if (back != null && !IsShown(back))
            {
                ShowWindow(back.windowID);
            }
            if (onHidden != null)
            {
                onHidden();
            }
        });
    }

    public void ShowMessageBox(string text, string button, UIEventListener.VoidDelegate onClick)
    {
        ShowWindow(WindowID.WindowID_MessageBox);
        UIMessageBox box = GetGameWindow(WindowID.WindowID_MessageBox) as UIMessageBox;
        if (box != null)
        {
            box.SetMessage(text, button, onClick);
        }
    }

    public void CloseMessageBox()
    {
        HideWindow(WindowID.WindowID_MessageBox);
    }

    public void ShowErrorMessage(string text)
    {
        ShowMessageBox(text, "确定", go => CloseMessageBox());
    }

    /// <summary>
    /// The loading window covers the change: every shown window is hidden first, even one still
    /// animating in, with no way back.
    /// </summary>
    public void SceneChangeBegin()
    {
        _backWindows.Clear();
        foreach (UIBaseWindow window in _shownWindows.ToArray())
        {
            // HideWindow skips a locked window, so the lock is cleared first.
            window.IsLock = false;
            HideWindow(window.windowID);
        }
        ShowWindow(WindowID.WindowID_Loading);
    }

    public void SceneChangeFinish(SceneNames scene)
    {
        HideWindow(WindowID.WindowID_Loading);
        // Each listed scene opens its main window; any other scene opens none.
        switch (scene)
        {
            case SceneNames.SceneLevel:
                ShowWindow(WindowID.WindowID_Level);
                break;
            case SceneNames.SceneBattlefield:
                ShowWindow(WindowID.WindowID_Game);
                break;
            case SceneNames.ScenePreview:
                ShowWindow(WindowID.WindowID_Preview);
                break;
            case SceneNames.SceneBattlePre:
                ShowWindow(WindowID.WindowID_MainMenu);
                break;
        }
    }

    void Update()
    {
        if (!Input.GetKeyDown(KeyCode.Escape))
        {
            return;
        }
        // Walks down from the top and stops at the first non-Fixed window even when that window
        // has no return logic, so the back key never reaches the windows below it.
        for (int i = _shownWindows.Count - 1; i >= 0; i--)
        {
            UIBaseWindow window = _shownWindows[i];
            if (window != null && window.windowData.windowType != UIWindowType.Fixed)
            {
                window.ReturnPre();
                return;
            }
        }
    }

    private bool IsShown(UIBaseWindow window)
    {
        // Drops destroyed windows and windows deactivated by a direct SetActive(false), so that
        // neither counts as shown.
        _shownWindows.RemoveAll(w => w == null || !w.gameObject.activeSelf);
        return _shownWindows.Contains(window);
    }

    private UIBaseWindow TopWindow()
    {
        _shownWindows.RemoveAll(w => w == null || !w.gameObject.activeSelf);
        return _shownWindows.Count > 0 ? _shownWindows[_shownWindows.Count - 1] : null;
    }

    private UIBaseWindow LoadWindow(WindowID id)
    {
        // For example, WindowID_Game gives UserInterface/Prefab/UIGame.
        string path = "UserInterface/Prefab/" + id.ToString().Replace("WindowID_", "UI");
        GameObject prefab = Resources.Load(path) as GameObject;
        if (prefab == null)
        {
            Debug.Log("UIManager: no window prefab " + path);
            return null;
        }
        GameObject go = Instantiate(prefab) as GameObject;
        // When the prefab is active, its Awake runs during Instantiate and registers it through
        // AddWindow, so the lookup below finds it. An inactive prefab gives null.
        go.transform.parent = transform;
        return GetGameWindow(id);
    }
}
