/* The start (the main menu from its prefab), and scene loading. */
using Core.CSV;
using Core.MVC;
using UnityEngine;
using Xunit;

public class StartTests : TestBase
{
    [Fact]
    public void BootLoadsTheTablesStartsTheMainControllersAndShowsTheMainMenu()
    {
        // Boot clears ManagerMain's once-per-process flag and runs ten frames, which here is
        // enough for every table to load.
        Boot();

        Assert.NotNull(CSVManager.GetInstance().GetCsv<TemplateCastleMap>());
        Assert.NotNull(CSVManager.GetInstance().GetCsv<TemplateRoom>());
        Assert.NotNull(CSVManager.GetInstance().GetCsv<TemplateDefense>());
        Assert.NotNull(CSVManager.GetInstance().GetCsv<TemplateMilitary>());
        Assert.NotNull(CSVManager.GetInstance().GetCsv<TemplateMissile>());
        Assert.NotNull(CSVManager.GetInstance().GetCsv<TemplateBullet>());
        Assert.NotNull(CSVManager.GetInstance().GetCsv<TemplateShop>());
        // Besides loading the tables, the start shows the main menu and sets the target frame rate
        // to 45.
        Assert.True(IsShown(WindowID.WindowID_MainMenu));
        Assert.Equal(45, Application.targetFrameRate);

        // EnterLevel carries the map id as an int, and the model keeps it as the string "1003".
        NotifyManager.RaiseEvent(EventTypes.EnterLevel, 1003);
        Assert.Equal("1003", ModelBattlefield.Instance.CurMapID);
    }

    [Fact]
    public void SceneChangeShowsTheLoadingWindowLoadsTheSceneAndFinishes()
    {
        Boot();
        // This object is not kept across loads, so it shows whether the scene change destroys such
        // objects.
        GameObject stray = new GameObject("Stray");

        // The loading window is up as soon as the event is raised, before any frame; after the
        // load it is hidden and the level window is shown.
        NotifyManager.RaiseEvent(EventTypes.ChangeSceneBegin, SceneNames.SceneLevel);
        GameObject loading = Window(WindowID.WindowID_Loading).gameObject;
        Assert.True(loading.activeSelf);
        Frames(3);

        Assert.Equal("SceneLevel", Application.loadedLevelName);
        Assert.True(stray == null);
        Assert.False(loading.activeSelf);
        Assert.True(IsShown(WindowID.WindowID_Level));

        // Through the Loading scene, whose panel goes on to the named scene.
        LoadingScene loader = Add<LoadingScene>(new GameObject("Loader"));
        loader.SceneName = "SceneBattlePre";
        // OnLoadScene needs one frame to reach the Loading scene, and the panel added there then
        // needs three more to reach SceneBattlePre.
        loader.OnLoadScene();
        Frames(1);
        Assert.Equal("Loading", Application.loadedLevelName);
        Add<UIPanelLoading>(new GameObject("Panel"));
        Frames(3);
        Assert.Equal("SceneBattlePre", Application.loadedLevelName);
        Assert.False(loading.activeSelf);
        Assert.True(IsShown(WindowID.WindowID_MainMenu));
    }
}
