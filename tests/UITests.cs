/*
 * The windows as the program drives them through UIManager (jobs 2, 3, 11, 12 and the loading, message
 * box and unlock parts of jobs 4 and 10), on window objects built here: children first, component last.
 */
using System.Collections.Generic;
using Core.MVC;
using UnityEngine;
using Xunit;

public class UITests : TestBase
{
    static UIManager UI
    {
        get { return UIManager.GetInstance(); }
    }

    static GameObject Child(Component window, string path)
    {
        return GameUtility.FindDeepChild(window.gameObject, path).gameObject;
    }

    static void BackKey()
    {
        Input.SetKey(KeyCode.Escape, true);
        Frames(1);
        Input.SetKey(KeyCode.Escape, false);
    }

    static T Window<T>(params string[] children) where T : UIBaseWindow
    {
        GameObject go = new GameObject(typeof(T).Name);
        foreach (string path in children)
        {
            Make(path, go);
        }
        return Add<T>(go);
    }

    // UIPause and UISet: a scale tween on the root, two toggles and their buttons under "Center".
    static T Popup<T>(params string[] buttons) where T : UIBaseWindow
    {
        GameObject go = new GameObject(typeof(T).Name);
        Add<TweenScale>(go).enabled = false;
        Add<UIButton>(Make("Center/BtnMusic", go));
        Add<UIButton>(Make("Center/BtnSound", go));
        Add<UILabel>(Make("Center/Level", go));
        foreach (string name in buttons)
        {
            Make("Center/" + name, go);
        }
        return Add<T>(go);
    }

    static UITopBar TopBar()
    {
        GameObject go = new GameObject("UITopBar");
        Add<UILabel>(Make("Diamond", go));
        Make("BtnSet", go);
        Make("BtnShop", go);
        return Add<UITopBar>(go);
    }

    static UILevelWindow LevelWindow(int count, out UIItemLevel[] items)
    {
        GameObject go = new GameObject("UILevel");
        GameObject drag = Make("Left/DragBackground", go);
        Add<UIPanel>(drag);
        Add<UIScrollView>(drag);
        Add<UIScrollBar>(Make("Left/Scroll Bar", go));
        items = new UIItemLevel[count];
        for (int i = 0; i < count; i++)
        {
            GameObject it = Make("Item" + i, drag);
            items[i] = Add<UIItemLevel>(it);
            items[i].LevelLabel = Add<UILabel>(Make("Label", it));
            items[i].LockSprite = Add<UISprite>(Make("Lock", it));
            items[i].starArray = new[] { Make("Stars/S0", it), Make("Stars/S1", it), Make("Stars/S2", it) };
            items[i].vip = Make("Vip", it);
        }
        UILevelWindow level = Add<UILevelWindow>(go);
        level.arrayYun = new GameObject[0];
        return level;
    }

    [Fact]
    public void MainMenuStartsThePreviewOnceThenTheLevelsEditsAndQuitsOnBack()
    {
        Boot();
        UILoading loading = Window<UILoading>();
        UITopBar bar = TopBar();
        UIItemLevel[] items;
        UILevelWindow level = LevelWindow(1, out items);
        UIMainMenu menu = Window<UIMainMenu>("Start", "Edit");
        GameObject edit = Child(menu, "Edit");

        UI.ShowWindow(WindowID.WindowID_MainMenu);
        UIEventListener.Get(edit).onClick(edit);
        Assert.True(loading.gameObject.activeSelf);
        Assert.False(menu.gameObject.activeSelf);
        Frames(3);
        Assert.Equal("SceneCastleEdit", Application.loadedLevelName);
        Assert.False(loading.gameObject.activeSelf);

        // The windows outlive the scene load.
        UI.ShowWindow(WindowID.WindowID_MainMenu);
        Click(Child(menu, "Start"));
        Assert.Equal(1, PlayerPrefs.GetInt("GamePreview"));
        Assert.Equal("2000", ModelBattlefield.Instance.CurMapID);
        Frames(3);
        Assert.Equal("ScenePreview", Application.loadedLevelName);

        UI.ShowWindow(WindowID.WindowID_MainMenu);
        Click(Child(menu, "Start"));
        Assert.True(level.gameObject.activeSelf);
        Assert.True(bar.gameObject.activeSelf);
        Assert.False(menu.gameObject.activeSelf);

        BackKey();
        Assert.True(menu.gameObject.activeSelf);
        Assert.False(level.gameObject.activeSelf);
        Assert.False(bar.gameObject.activeSelf);
        Assert.False(Engine.QuitRequested);
        BackKey();
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void LevelsShowTheirStateAndOnlyUnlockedOnesEnterWithTheLoadingWindow()
    {
        Boot();
        PlayerPrefs.SetInt("AC_Small_Level", 1);
        PlayerPrefs.SetInt("0", 2);
        PlayerPrefs.SetInt("60001", 1);
        UILoading loading = Window<UILoading>();
        UIMessageBox box = BattleTests.Battle.BuildMessageBox();
        TopBar();
        UIItemLevel[] items;
        UILevelWindow level = LevelWindow(3, out items);
        UI.ShowWindow(WindowID.WindowID_Level);

        Assert.Equal("1", items[0].LevelLabel.text);
        Assert.True(items[0].starArray[1].activeSelf);
        Assert.False(items[0].starArray[2].activeSelf);
        Assert.True(items[0].vip.activeSelf);
        Assert.False(items[0].LockSprite.gameObject.activeSelf);
        Assert.Equal("2", items[1].LevelLabel.text);
        Assert.False(items[1].vip.activeSelf);
        Assert.True(items[2].LockSprite.gameObject.activeSelf);
        Assert.False(items[2].LevelLabel.gameObject.activeSelf);
        Assert.False(items[2].starArray[0].transform.parent.gameObject.activeSelf);

        items[2].OnLevelItemClick();
        Assert.True(box.gameObject.activeSelf);
        Assert.Equal("本关尚未解锁，请选择其他关卡", BattleTests.Battle.Message());
        Click(Child(box, "Button"));
        Assert.False(box.gameObject.activeSelf);

        items[1].OnLevelItemClick();
        Assert.Equal(1, LevelManager.Instance.SelSmallLevel);
        Assert.Equal("1001", ModelBattlefield.Instance.CurMapID);
        Assert.True(loading.gameObject.activeSelf);
        Assert.False(level.gameObject.activeSelf);
        Frames(3);
        Assert.Equal("SceneBattlefield", Application.loadedLevelName);
        Assert.False(loading.gameObject.activeSelf);
    }

    [Fact]
    public void PauseStopsTimeAndContinuesRestartsOrReturns()
    {
        UIPause pause = Popup<UIPause>("Continue", "Restart", "Return");
        ManagerBattlefield field = BattleTests.Battle.BuildField(2);
        BattleTests.Battle.Start(2);
        GameObject pauseButton = Child(BattleTests.Battle.Game(), "TopLeft/PauseGame");

        Click(pauseButton);
        Frames(1);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(pause.gameObject.activeSelf);
        Assert.Equal("第3关", GameUtility.FindDeepChild<UILabel>(pause.gameObject, "Center/Level").text);
        // Still scaling in: UIManager leaves it alone.
        UI.HideWindow(WindowID.WindowID_Pause);
        Frames(12);
        Assert.True(pause.gameObject.activeSelf);

        Click(Child(pause, "Center/BtnSound"));
        Assert.Equal(0, PlayerPrefs.GetInt("SoundSet", 1));
        Assert.Equal("icon_9", GameUtility.FindDeepChild<UIButton>(pause.gameObject, "Center/BtnSound").normalSprite);
        Click(Child(pause, "Center/Continue"));
        Frames(12);
        Assert.False(pause.gameObject.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(GameState.GS_Game_Play, field.GetState);

        Click(pauseButton);
        Frames(12);
        ModelCastle castle = ModelBattlefield.Instance.modelCastle;
        Click(Child(pause, "Center/Restart"));
        Frames(12);
        Assert.Equal(1f, Time.timeScale);
        Assert.NotSame(castle, ModelBattlefield.Instance.modelCastle);
        Assert.Equal("1002", ModelBattlefield.Instance.CurMapID);
        Assert.False(pause.gameObject.activeSelf);

        UI.ShowWindow(WindowID.WindowID_Pause);
        Frames(12);
        Click(Child(pause, "Center/Return"));
        Frames(5);
        Assert.Equal("SceneLevel", Application.loadedLevelName);
    }

    [Fact]
    public void TheTopBarLeadsToSettingsWhoseFlagsDriveTheAudio()
    {
        Boot();
        PlayerPrefs.SetInt("50000", 7);
        UITopBar bar = TopBar();
        UISet set = Popup<UISet>("Return");
        AudioSource music = ManagerAudio.Instance.m_AudioMgr;
        music.clip = new AudioClip();
        music.Play();

        UI.ShowWindow(WindowID.WindowID_TopBar);
        Frames(1);
        Assert.Equal("7", GameUtility.FindDeepChild<UILabel>(bar.gameObject, "Diamond").text);
        Click(Child(bar, "BtnSet"));
        Frames(12);
        Click(Child(set, "Center/BtnMusic"));
        Frames(1);
        Assert.False(music.isPlaying);
        Assert.Equal(0, PlayerPrefs.GetInt("MusicSet", 1));
        Assert.Equal("icon_9", GameUtility.FindDeepChild<UIButton>(set.gameObject, "Center/BtnMusic").normalSprite);
        Click(Child(set, "Center/BtnMusic"));
        Frames(1);
        Assert.True(music.isPlaying);

        // "%" picks the first clip of a set; a clip repeats only after 0.2 s; an effect is looked up only
        // while sound is on.
        AudioSource effects = Add<AudioSource>(new GameObject("Listener"));
        Add<AudioListener>(effects.gameObject);
        ManagerAudio.PlayAudio("cat_attack_%");
        Assert.Equal("cat_attack_01", effects.clip.name);
        effects.Stop();
        Frames(1);
        ManagerAudio.PlayAudio("cat_attack_01");
        Assert.False(effects.isPlaying);
        Frames(2);
        ManagerAudio.PlayAudio("cat_attack_01");
        Assert.True(effects.isPlaying);
        Assert.Throws<KeyNotFoundException>(() => ManagerAudio.PlayAudio("no_clip"));
        Click(Child(set, "Center/BtnSound"));
        effects.Stop();
        Frames(3);
        ManagerAudio.PlayAudio("cat_attack_01");
        ManagerAudio.PlayAudio("no_clip");
        Assert.False(effects.isPlaying);

        Click(Child(set, "Center/Return"));
        Frames(12);
        Assert.False(set.gameObject.activeSelf);
        Assert.True(bar.gameObject.activeSelf);
    }

    [Fact]
    public void AWinThatUnlocksAUnitShowsTheUnlockWindowBeforeTheResult()
    {
        UIResult result = BattleTests.Battle.BuildResultWindow();
        GameObject go = new GameObject("UIUnlock");
        Add<UISprite>(Make("Icon", go));
        Add<UILabel>(Make("Name", go));
        Make("Button", go);
        UIUnlock unlock = Add<UIUnlock>(go);
        BattleTests.Battle.BuildField(2);
        BattleTests.Battle.Start(2);

        ModelRoom core = ModelBattlefield.Instance.modelCastle.modelRoomList.Find(r => r.GetRoomID == "10000");
        NotifyManager.RaiseEvent(EventTypes.UnitAttack, core.theCore, 100000);
        Frames(25);
        Assert.True(unlock.gameObject.activeSelf);
        Assert.False(result.gameObject.activeSelf);
        Assert.Equal("icon_CatShooter", GameUtility.FindDeepChild<UISprite>(unlock.gameObject, "Icon").spriteName);
        Assert.Equal("猫射手", GameUtility.FindDeepChild<UILabel>(unlock.gameObject, "Name").text);

        Click(Child(unlock, "Button"));
        Assert.False(unlock.gameObject.activeSelf);
        Assert.True(result.gameObject.activeSelf);
    }
}
