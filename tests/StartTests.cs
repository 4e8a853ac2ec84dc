/* Job 1, the start, and job 18, scene loading. */
using Core.CSV;
using Core.MVC;
using UnityEngine;
using Xunit;

public class StartTests : TestBase
{
    [Fact]
    public void BootLoadsTheTablesStartsTheMainControllersAndShowsTheMainMenu()
    {
        GameObject menu = Make("MainMenu");
        Make("Start", menu);
        Make("Edit", menu);
        Add<UIMainMenu>(menu);

        Boot();

        Assert.NotNull(CSVManager.GetInstance().GetCsv<TemplateCastleMap>());
        Assert.NotNull(CSVManager.GetInstance().GetCsv<TemplateRoom>());
        Assert.NotNull(CSVManager.GetInstance().GetCsv<TemplateDefense>());
        Assert.NotNull(CSVManager.GetInstance().GetCsv<TemplateMilitary>());
        Assert.NotNull(CSVManager.GetInstance().GetCsv<TemplateMissile>());
        Assert.NotNull(CSVManager.GetInstance().GetCsv<TemplateBullet>());
        Assert.NotNull(CSVManager.GetInstance().GetCsv<TemplateShop>());
        Assert.True(menu.activeSelf);
        Assert.Equal(45, Application.targetFrameRate);

        NotifyManager.RaiseEvent(EventTypes.EnterLevel, 1003);
        Assert.Equal("1003", ModelBattlefield.Instance.CurMapID);
    }

    [Fact]
    public void SceneChangeShowsTheLoadingWindowLoadsTheSceneAndFinishes()
    {
        Boot();
        GameObject loading = Make("Loading");
        Add<UILoading>(loading);
        GameObject level = Make("Level");
        Make("Left/DragBackground", level).AddComponent<UIPanel>().gameObject.AddComponent<UIScrollView>();
        Add<UIScrollBar>(Make("Left/Scroll Bar", level));
        Add<UILevelWindow>(level).arrayYun = new GameObject[0];
        GameObject stray = new GameObject("Stray");

        NotifyManager.RaiseEvent(EventTypes.ChangeSceneBegin, SceneNames.SceneLevel);
        Assert.True(loading.activeSelf);
        Frames(3);

        Assert.Equal("SceneLevel", Application.loadedLevelName);
        Assert.True(stray == null);
        Assert.False(loading.activeSelf);
        Assert.True(level.activeSelf);

        LoadingScene loader = Add<LoadingScene>(new GameObject("Loader"));
        loader.SceneName = "SceneBattlefield";
        loader.OnLoadScene();
        Frames(1);
        Assert.Equal("Loading", Application.loadedLevelName);
        Assert.Equal("SceneBattlefield", LoadingStr.LoadingName);
    }
}
