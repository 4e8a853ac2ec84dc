/*
 * The windows as the program drives them through UIManager, the loading window, the message box and
 * the unlock window among them, each loaded from its shipped prefab when first shown.
 */
using System.Collections.Generic;
using Core.MVC;
using UnityEngine;
using Xunit;

public class UITests : TestBase
{
    /// <summary>
    /// Shorthand for the UIManager singleton.
    /// </summary>
    static UIManager UI
    {
        get { return UIManager.GetInstance(); }
    }

    /// <summary>
    /// Finds a descendant by path under the window and returns its GameObject.
    /// </summary>
    static GameObject Child(Component window, string path)
    {
        return GameUtility.FindDeepChild(window.gameObject, path).gameObject;
    }

    /// <summary>
    /// Holds Escape for exactly one frame and then releases it, so each call is one separate back
    /// press.
    /// </summary>
    static void BackKey()
    {
        Input.SetKey(KeyCode.Escape, true);
        Frames(1);
        Input.SetKey(KeyCode.Escape, false);
    }

    [Fact]
    public void MainMenuStartsThePreviewOnceThenTheLevelsEditsAndQuitsOnBack()
    {
        Boot();
        UIBaseWindow menu = Window(WindowID.WindowID_MainMenu);
        GameObject edit = Child(menu, "Edit");

        // Edit is fired through its UIEventListener delegate rather than by SendMessage.
        UIEventListener.Get(edit).onClick(edit);
        // On the click the loading window shows and the menu hides at once; only the load itself
        // takes the later frames.
        Assert.True(IsShown(WindowID.WindowID_Loading));
        Assert.False(menu.gameObject.activeSelf);
        Frames(3);
        Assert.Equal("SceneCastleEdit", Application.loadedLevelName);
        Assert.False(IsShown(WindowID.WindowID_Loading));

        // The windows outlive the scene load.
        UI.ShowWindow(WindowID.WindowID_MainMenu);
        // The first Start sets GamePreview to 1 and goes to the preview scene with map 2000.
        Click(Child(menu, "Start"));
        Assert.Equal(1, PlayerPrefs.GetInt("GamePreview"));
        Assert.Equal("2000", ModelBattlefield.Instance.CurMapID);
        Frames(3);
        Assert.Equal("ScenePreview", Application.loadedLevelName);

        UI.ShowWindow(WindowID.WindowID_MainMenu);
        // With GamePreview already set, a second Start opens the level and top bar windows with no
        // scene change.
        Click(Child(menu, "Start"));
        Assert.True(IsShown(WindowID.WindowID_Level));
        Assert.True(IsShown(WindowID.WindowID_TopBar));
        Assert.False(menu.gameObject.activeSelf);

        // The first back press closes the level and top bar windows and returns to the menu; only
        // a back press on the menu requests the quit.
        BackKey();
        Assert.True(menu.gameObject.activeSelf);
        Assert.False(IsShown(WindowID.WindowID_Level));
        Assert.False(IsShown(WindowID.WindowID_TopBar));
        Assert.False(Engine.QuitRequested);
        BackKey();
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void LevelsShowTheirStateAndOnlyUnlockedOnesEnterWithTheLoadingWindow()
    {
        Boot();
        // AC_Small_Level at 1 leaves items 0 and 1 unlocked and item 2 locked.
        PlayerPrefs.SetInt("AC_Small_Level", 1);
        // Key "0" holds the first level's stars: with 2, star 1 is on and star 2 is off.
        PlayerPrefs.SetInt("0", 2);
        // With key 60001 at 1, the vip mark shows on the first item but not on the second.
        PlayerPrefs.SetInt("60001", 1);
        UI.ShowWindow(WindowID.WindowID_Level);
        UIBaseWindow level = Window(WindowID.WindowID_Level);
        UIItemLevel[] items = level.GetComponentsInChildren<UIItemLevel>();
        Assert.Equal(40, items.Length);

        Assert.Equal("1", items[0].LevelLabel.text);
        Assert.True(items[0].starArray[1].activeSelf);
        Assert.False(items[0].starArray[2].activeSelf);
        Assert.True(items[0].vip.activeSelf);
        Assert.False(items[0].LockSprite.gameObject.activeSelf);
        Assert.Equal("2", items[1].LevelLabel.text);
        Assert.False(items[1].vip.activeSelf);
        // A locked item shows its lock and hides its number and its group of stars.
        Assert.True(items[2].LockSprite.gameObject.activeSelf);
        Assert.False(items[2].LevelLabel.gameObject.activeSelf);
        Assert.False(items[2].starArray[0].transform.parent.gameObject.activeSelf);

        // Clicking a locked level opens the message box instead of entering the level, and its
        // Button closes the box.
        Click(items[2].gameObject);
        UIBaseWindow box = Window(WindowID.WindowID_MessageBox);
        Assert.True(box.gameObject.activeSelf);
        Assert.Equal("本关尚未解锁，请选择其他关卡", BattleTests.Battle.Message());
        Click(Child(box, "Button"));
        Assert.False(box.gameObject.activeSelf);

        // Clicking unlocked item 1 selects level 1 with map 1001 and starts loading the
        // battlefield.
        Click(items[1].gameObject);
        Assert.Equal(1, LevelManager.Instance.SelSmallLevel);
        Assert.Equal("1001", ModelBattlefield.Instance.CurMapID);
        Assert.True(IsShown(WindowID.WindowID_Loading));
        Assert.False(level.gameObject.activeSelf);
        Frames(3);
        Assert.Equal("SceneBattlefield", Application.loadedLevelName);
        Assert.False(IsShown(WindowID.WindowID_Loading));
    }

    [Fact]
    public void PauseStopsTimeAndContinuesRestartsOrReturns()
    {
        ManagerBattlefield field = BattleTests.Battle.BuildField(2);
        BattleTests.Battle.Start(2);
        // The pause button sits at TopLeft/PauseGame in the game UI built for level 2.
        GameObject pauseButton = Child(BattleTests.Battle.Game(), "TopLeft/PauseGame");

        Click(pauseButton);
        Frames(1);
        UIBaseWindow pause = Window(WindowID.WindowID_Pause);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(pause.gameObject.activeSelf);
        // For level index 2 the label shows level 3.
        Assert.Equal("第3关", GameUtility.FindDeepChild<UILabel>(pause.gameObject, "Center/Level").text);
        // Still scaling in: UIManager leaves it alone.
        UI.HideWindow(WindowID.WindowID_Pause);
        // Twelve frames pass and the window is still shown, so the hide request was dropped rather
        // than delayed.
        Frames(12);
        Assert.True(pause.gameObject.activeSelf);

        // Turning sound off stores 0 under SoundSet (read with a default of 1) and switches the
        // button to the icon_9 sprite.
        Click(Child(pause, "Center/BtnSound"));
        Assert.Equal(0, PlayerPrefs.GetInt("SoundSet", 1));
        Assert.Equal("icon_9", GameUtility.FindDeepChild<UIButton>(pause.gameObject, "Center/BtnSound").normalSprite);
        // Continue hides the window after its twelve animation frames, restores time and puts the
        // field back into play.
        Click(Child(pause, "Center/Continue"));
        Frames(12);
        Assert.False(pause.gameObject.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(GameState.GS_Game_Play, field.GetState);

        Click(pauseButton);
        Frames(12);
        ModelCastle castle = ModelBattlefield.Instance.modelCastle;
        // Restart builds a new castle model, a different object from before, for the same map 1002
        // and restores time.
        Click(Child(pause, "Center/Restart"));
        Frames(12);
        Assert.Equal(1f, Time.timeScale);
        Assert.NotSame(castle, ModelBattlefield.Instance.modelCastle);
        Assert.Equal("1002", ModelBattlefield.Instance.CurMapID);
        Assert.False(pause.gameObject.activeSelf);

        // The pause window is shown directly to reach Return, which loads the level scene.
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
        // The value 7 under "50000" should appear as the top bar's diamond count.
        PlayerPrefs.SetInt("50000", 7);
        AudioSource music = ManagerAudio.Instance.m_AudioMgr;
        // A clip playing on the music source lets the music toggle be seen through isPlaying.
        music.clip = new AudioClip();
        music.Play();

        UI.ShowWindow(WindowID.WindowID_TopBar);
        Frames(1);
        UIBaseWindow bar = Window(WindowID.WindowID_TopBar);
        Assert.Equal("7", GameUtility.FindDeepChild<UILabel>(bar.gameObject, "Diamond").text);
        Click(Child(bar, "BtnSet"));
        Frames(12);
        UIBaseWindow set = Window(WindowID.WindowID_Set);
        // The music toggle stops the source and stores 0 under MusicSet; toggling it again starts
        // the source again.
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
        // One 0.1 s frame is within the 0.2 s gap, so this repeat is skipped; after two more
        // frames 0.3 s have passed and it plays.
        ManagerAudio.PlayAudio("cat_attack_01");
        Assert.False(effects.isPlaying);
        Frames(2);
        ManagerAudio.PlayAudio("cat_attack_01");
        Assert.True(effects.isPlaying);
        // KeyNotFoundException is what the lookup of an unknown clip name raises.
        Assert.Throws<KeyNotFoundException>(() => ManagerAudio.PlayAudio("no_clip"));
        // This turns sound off, so the two calls below neither play nor throw.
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
        BattleTests.Battle.BuildField(2);
        BattleTests.Battle.Start(2);

        ModelRoom core = ModelBattlefield.Instance.modelCastle.modelRoomList.Find(r => r.GetRoomID == "10000");
        // A hit of 100000 on the core of room 10000 is meant to win the level, and the 25 frames
        // let the win play out.
        NotifyManager.RaiseEvent(EventTypes.UnitAttack, core.theCore, 100000);
        Frames(25);
        UIBaseWindow unlock = Window(WindowID.WindowID_Unlock);
        Assert.True(unlock.gameObject.activeSelf);
        Assert.False(IsShown(WindowID.WindowID_Result));
        Assert.Equal("icon_CatShooter", GameUtility.FindDeepChild<UISprite>(unlock.gameObject, "Icon").spriteName);
        Assert.Equal("猫射手", GameUtility.FindDeepChild<UILabel>(unlock.gameObject, "Name").text);

        // Closing the unlock window is what brings up the result window.
        Click(Child(unlock, "Button"));
        Assert.False(unlock.gameObject.activeSelf);
        Assert.True(IsShown(WindowID.WindowID_Result));
    }
}
