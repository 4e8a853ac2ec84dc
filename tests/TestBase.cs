/*
 * Shared start of every test: a clean engine, empty PlayerPrefs and fresh scene controllers, with
 * builders for the few objects a scene would hold and a look at the windows UIManager holds. Frames
 * run through the stand-in's frame entry.
 */
using System;
using System.Reflection;
using Core.CSV;
using Core.Managers;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class TestBase : IDisposable
{
    protected TestBase()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        GameObject host = new GameObject("Coroutines");
        UnityEngine.Object.DontDestroyOnLoad(host);
        CoroutineManager.Init(host.AddComponent<UIPanelManager>());
        ManagerController.Instance.Init();
    }

    public virtual void Dispose()
    {
        ManagerController.Instance.ReleaseCTR(0);
        ManagerController.Instance.ReleaseCTR(1);
        ManagerController.Instance.ReleaseCTR(4);
        Exception[] errors = Engine.Errors.ToArray();
        Engine.Reset();
        Assert.Empty(errors);
    }

    protected static void Frames(int n, float dt = 0.1f)
    {
        for (int i = 0; i < n; i++)
        {
            Engine.RunFrame(dt);
        }
    }

    protected static void Until(Func<bool> done, int frames = 400)
    {
        for (int i = 0; i < frames && !done(); i++)
        {
            Frames(1);
        }
        Assert.True(done());
    }

    // Creates (or finds) the nested children of a path such as "Center/Button" and returns the last.
    protected static GameObject Make(string path, GameObject parent = null)
    {
        Transform node = parent == null ? null : parent.transform;
        foreach (string name in path.Split('/'))
        {
            Transform child = node == null ? null : node.Find(name);
            if (child == null)
            {
                child = new GameObject(name).transform;
                child.parent = node;
            }
            node = child;
        }
        return node.gameObject;
    }

    protected static T Add<T>(GameObject go) where T : Component
    {
        return go.AddComponent<T>();
    }

    // A window as UIManager holds it: loaded from its prefab when first shown, null before.
    protected static UIBaseWindow Window(WindowID id)
    {
        return UIManager.GetInstance().GetGameWindow(id);
    }

    protected static bool IsShown(WindowID id)
    {
        return Window(id) != null && Window(id).gameObject.activeSelf;
    }

    protected static void Click(GameObject go)
    {
        go.SendMessage("OnClick");
    }

    protected static void LoadTables()
    {
        if (CSVManager.GetInstance().GetCsv<TemplateCastleMap>() != null)
        {
            return;
        }
        bool done = false;
        CSVTemplate.Init(() => done = true);
        for (int i = 0; i < 50 && !done; i++)
        {
            Frames(1);
        }
    }

    protected static LevelManager Levels()
    {
        return new GameObject("Levels").AddComponent<LevelManager>();
    }

    // The start as the example host does it; ManagerMain's once-per-process flag is cleared first.
    protected static GameObject Boot()
    {
        typeof(ManagerMain).GetField("_isLoaded", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        GameObject main = Program.CreateScene();
        Frames(10);
        return main;
    }
}
