/*
 * The in-house framework as the program joins it: scene controllers on the event bus, model to view
 * bindings, the prefab pool and the prefabs that ship in Resources.
 */
using System.Collections.Generic;
using System.IO;
using Core.Asset;
using Core.MVC;
using UnityEngine;
using Xunit;

public class FrameworkTests : TestBase
{
    static ModelBlock Block(int life)
    {
        ModelBlock block = new ModelBlock();
        block.Init(life, 0, 0, null);
        return block;
    }

    [Fact]
    public void BattleControllerTakesEventsUntilReleased()
    {
        ModelBlock block = Block(100);
        ManagerController.Instance.InitCTR((int)Tm.Core.GameScene.Battle);

        NotifyManager.RaiseEvent(EventTypes.UnitAttack, block, 30);
        Assert.Equal(70, block.crtLife);

        // A key of another enum with the same number is another event.
        NotifyManager.RaiseEvent((EditorEvents)(int)EventTypes.UnitAttack, block, 30);
        Assert.Equal(70, block.crtLife);

        // Leaving the battle from inside a raise (as the return handlers do) stops the next raises.
        EventHandle leave = objs => ManagerController.Instance.ReleaseCTR((int)Tm.Core.GameScene.Battle);
        NotifyManager.AddEventHandler(EventTypes.UnitAttack, leave);
        NotifyManager.RaiseEvent(EventTypes.UnitAttack, block, 30);
        NotifyManager.RemoveEventHandler(EventTypes.UnitAttack, leave);
        Assert.Equal(40, block.crtLife);

        NotifyManager.RaiseEvent(EventTypes.UnitAttack, block, 30);
        Assert.Equal(40, block.crtLife);
    }

    [Fact]
    public void RefreshReachesOnlyTheLiveViewOfItsModel()
    {
        GameObject bar = Make("Lifebar");
        UISlider slider = Add<UISlider>(Make("Blood", bar));
        ViewBlockLifebar view = Add<ViewBlockLifebar>(bar);
        ModelBlock first = Block(100);
        ModelBlock second = Block(100);

        view.Init(first);
        // Handed out again (active) and set on another model, as pooled views are.
        bar.SetActive(true);
        view.Init(second);
        first.GetAttack(50);
        Assert.Equal(1f, slider.value);

        second.GetAttack(25);
        Assert.Equal(0.75f, slider.value, 3);
        Assert.True(bar.activeSelf);

        Object.Destroy(bar);
        Frames(1);
        second.GetAttack(25);
        Assert.Equal(0.75f, slider.value, 3);
    }

    [Fact]
    public void PoolGivesBackReclaimedInstancesUntilCleaned()
    {
        AssetPrefabFactory pool = AssetPrefabFactory.Instance;
        GameObject effect = new GameObject("Effect");

        pool.ReclaimAsset("Effect/Prefab/Boom", effect);
        Assert.False(effect.activeSelf);
        Assert.Same(effect, pool.GetAsset("Effect/Prefab/Boom"));
        Assert.True(effect.activeSelf);
        // Nothing pooled and no prefab in Resources.
        Assert.Null(pool.GetAsset("Effect/Prefab/Boom"));

        pool.ReclaimAsset("Effect/Prefab/Boom", effect, 1);
        Frames(5);
        Assert.True(effect.activeSelf);
        Frames(7);
        Assert.False(effect.activeSelf);
        Assert.Same(effect, pool.GetInvisibleAsset("Effect/Prefab/Boom"));
        Assert.False(effect.activeSelf);

        pool.ReclaimAsset("Effect/Prefab/Boom", effect);
        pool.Clean();
        Frames(1);
        Assert.True(effect == null);
        Assert.Null(pool.GetAsset("Effect/Prefab/Boom"));
    }

    // As the editor and the windows take them, outside any battle: each wakes and runs with no script error.
    [Fact]
    public void EveryShippedPrefabWakesAndRunsWithoutAScriptError()
    {
        Boot();
        string root = Path.Combine(System.AppContext.BaseDirectory, "Resources");
        foreach (string file in Directory.GetFiles(root, "*.prefab", SearchOption.AllDirectories))
        {
            string path = Path.ChangeExtension(Path.GetRelativePath(root, file), null).Replace('\\', '/');
            Object.Instantiate(Resources.Load<GameObject>(path));
        }
        Frames(3);
        Assert.Empty(Engine.Errors);
    }
}
