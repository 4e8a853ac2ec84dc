/*
 * Tutorial, comics and preview as the program joins them: guidance windows opened by
 * CtrGuidance on SelectMilitary/StartGame, the comics around the first level, and the preview rows
 * moved on by CtrGamePreview, TextManager and the camera. UIManager loads the windows from their prefabs.
 */
using System;
using System.Collections.Generic;
using Core.MVC;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the guidance windows, the comics and the preview through the same events and clicks the
/// game uses, and checks that each button moves the game on.
/// </summary>
public class GuidanceTests : TestBase
{
    /// <summary>
    /// Finds a descendant by a slash path anywhere under the window, not only among its direct
    /// children, and returns its GameObject.
    /// </summary>
    static GameObject Child(Component win, string path)
    {
        return GameUtility.FindDeepChild(win.gameObject, path).gameObject;
    }

    static T Shown<T>(WindowID id) where T : UIBaseWindow
    {
        // The id is asserted as shown before the cast, so a missing window fails with its id
        // instead of a cast error.
        Assert.True(IsShown(id), id + " shown");
        return (T)Window(id);
    }

    // Level 0 entered for the first time: the comic comes first and its skip button enters the battle.
    static void FirstLevel()
    {
        Boot();
        NotifyManager.RaiseEvent(EventTypes.EnterLevel, 1000);
        // Skipping the comic with its Button enters the battle, and BattleTests.Battle.Scene runs
        // before any guidance window is checked.
        Click(Child(Shown<UIManhua1>(WindowID.WindowID_Manhua1), "Button"));
        BattleTests.Battle.Scene();
    }

    [Fact]
    public void FirstLevelGuidesThePickTheStartAndTheFirstDeploy()
    {
        FirstLevel();

        Guidance1 g1 = Shown<Guidance1>(WindowID.WindowID_Guidance1);
        Click(Child(g1, "Right/First/Button"));
        Click(g1.transform.Find("MilitoryList(Clone)").GetChild(0).gameObject);
        // Picking the first entry of the list puts unit 10010001 first in the attack item table.
        Assert.Equal(10010001, BattleTests.Battle.Game().attackItemTable.itemList[0].GetId());
        Click(Child(g1, "BottomLeft/Third/Button"));
        Click(g1.transform.Find("StartGame(Clone)").gameObject);
        Frames(1);
        // One frame after StartGame the field is in play and Guidance1 has hidden itself.
        Assert.Equal(GameState.GS_Game_Play, ManagerBattlefield.Instance.GetState);
        Assert.False(g1.gameObject.activeSelf);

        UIGuidance2 g2 = Shown<UIGuidance2>(WindowID.WindowID_Guidance2);
        Click(Child(g2, "Center/First/Button"));
        Assert.False(g2.gameObject.activeSelf);
        // The first deploy uses one of unit 10010001, leaving 4, and places a PenguinWarrior at x
        // 51.
        Assert.Equal(4, ModelBattlefield.Instance.modelInventory.GetCount(10010001));
        Assert.Equal(51f, GameObject.Find("PenguinWarrior(Clone)").transform.position.x);
    }

    [Fact]
    public void NewUnitIsPointedAtOnItsLevelUntilTheLevelIsWon()
    {
        // The level progress is set to 1 before level 1 is built; this is what brings up
        // Guidance11.
        PlayerPrefs.SetInt("AC_Small_Level", 1);
        BattleTests.Battle.BuildField(1);

        // The bear, unlocked by level 0, is the second of the list.
        UIGuidance11 g11 = Shown<UIGuidance11>(WindowID.WindowID_Guidance11);
        // Index 1 picks the second list entry, unit 10010002, which becomes the first attack item.
        Click(g11.transform.Find("BottomLeft/SelectUI/MilitoryList(Clone)").GetChild(1).gameObject);
        Assert.Equal(10010002, BattleTests.Battle.Game().attackItemTable.itemList[0].GetId());
        Click(Child(g11, "BottomLeft/Second/Button"));
        Assert.False(g11.gameObject.activeSelf);

        BattleTests.Battle.Start(0);
        UIGuidance3 g3 = Shown<UIGuidance3>(WindowID.WindowID_Guidance3);
        // After the start, Guidance3 shows the game target under its TopRight.
        Assert.NotNull(g3.transform.Find("TopRight/GameTarget(Clone)"));
        Click(Child(g3, "Center/Button"));

        PlayerPrefs.SetInt("AC_Small_Level", 2);
        // With the progress moved on to 2, SelectMilitary no longer brings Guidance11 back.
        NotifyManager.RaiseEvent(EventTypes.SelectMilitary, 1);
        Assert.False(g11.gameObject.activeSelf);
    }

    [Fact]
    public void BombLessonGoesOnAfterEachExplosion()
    {
        PlayerPrefs.SetInt("AC_Small_Level", 2);
        // 3 bombs of missile 30001 are stocked, one for each of the lesson's three throws.
        PlayerPrefs.SetInt("30001", 3);
        BattleTests.Battle.BuildField(2);
        BattleTests.Battle.Start(2);

        UIGuidance5 g5 = Shown<UIGuidance5>(WindowID.WindowID_Guidance5);
        Click(g5.transform.Find("missile1(Clone)").gameObject);
        // Clicking the missile icon in the window makes 30001 the selected attack.
        Assert.Equal(30001, ModelBattlefield.Instance.AttackID);
        // Each step throws a bomb; the next step shows once it has landed and gone off.
        Click(Child(g5, "Center/Second/Button"));
        Until(() => Child(g5, "Center/Third").activeSelf);
        Click(Child(g5, "Center/Third/Button"));
        Until(() => Child(g5, "Center/Four").activeSelf);
        Click(Child(g5, "Center/Four/Button"));
        // Each of the three throws used one of the 3 stocked bombs, so none are left.
        Assert.Equal(0, PlayerPrefs.GetInt("30001"));
        Assert.False(g5.gameObject.activeSelf);
    }

    [Fact]
    public void FirstUnitToRunOutOnItsLevelShowsTheReinforcement()
    {
        PlayerPrefs.SetInt("AC_Small_Level", 4);
        BattleTests.Battle.BuildField(4);
        BattleTests.Battle.Start(2);

        for (int i = 0; i < 5; i++)
        {
            Assert.False(IsShown(WindowID.WindowID_Guidance10));
            // Five taps at x 20 to 24 under GuideMouse; the window must stay hidden before each
            // tap and show after the fifth.
            BattleTests.Battle.Tap(20 + i, 5, EventTypes.GuideMouse);
        }
        UIGuidance10 g10 = Shown<UIGuidance10>(WindowID.WindowID_Guidance10);
        Click(g10.transform.Find("BottomLeft/AttackItem/Table(Clone)").GetChild(0).gameObject);
        // The first entry of the window's attack item table asks whether to use the reinforcement
        // item, and the window closes.
        Assert.StartsWith("是否使用天降萌兵道具", BattleTests.Battle.Message());
        Assert.False(g10.gameObject.activeSelf);
    }

    [Fact]
    public void ComicPlaysItsImagesInTurnThenTheFirstBattleStarts()
    {
        Boot();
        NotifyManager.RaiseEvent(EventTypes.EnterLevel, 1000);
        UIManhua1 comic = Shown<UIManhua1>(WindowID.WindowID_Manhua1);
        // The comic is shown on its own first; the game window is not open yet.
        Assert.False(IsShown(WindowID.WindowID_Game));

        GameObject first = Child(comic, "Image1"), second = Child(comic, "image2");
        Until(() => first.activeSelf);
        Assert.False(second.activeSelf);
        // The images turn on in sequence: image2 is still off when Image1 is on.
        Until(() => second.activeSelf);
        Until(() => IsShown(WindowID.WindowID_Game));
        Assert.Equal("SceneBattlefield", Application.loadedLevelName);
        // When the game window shows, the battlefield scene has loaded map 1000 and the last image
        // is still on.
        Assert.True(Child(comic, "image6").activeSelf);
        Assert.Equal("1000", ModelBattlefield.Instance.CurMapID);
    }

    [Fact]
    public void FirstWinOfTheFirstLevelPlaysTheSecondComicBeforeTheEnd()
    {
        FirstLevel();
        ModelRoom core = ModelBattlefield.Instance.modelCastle.modelRoomList.Find(r => r.GetRoomID == "10000");
        // 100000 damage to the core destroys it, which wins the first level.
        NotifyManager.RaiseEvent(EventTypes.UnitAttack, core.theCore, 100000);
        Frames(1);
        UIManhua2 comic = Shown<UIManhua2>(WindowID.WindowID_Manhua2);
        // While the second comic shows, the game is not yet over; its button ends the game one
        // frame later.
        Assert.NotEqual(GameState.GS_Game_Over, ManagerBattlefield.Instance.GetState);

        Click(Child(comic, "Button"));
        Frames(1);
        Assert.False(comic.gameObject.activeSelf);
        Assert.Equal(GameState.GS_Game_Over, ManagerBattlefield.Instance.GetState);
    }

    [Fact]
    public void PreviewRunsItsRowsAndEndsInTheLevelScene()
    {
        Boot();
        Click(Child(Window(WindowID.WindowID_MainMenu), "Start"));
        // Start on the main menu loads the preview scene within five frames.
        Frames(5);
        Assert.Equal("ScenePreview", Application.loadedLevelName);

        // The preview scene: camera, ManagerBattlefield (with the castle), PreviewManager with its talk bubble.
        GameObject cam = new GameObject("Camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        ManagerBattleCamera camera = Add<ManagerBattleCamera>(cam);
        camera.scrollNear = -40;
        camera.scrollFar = -45;
        GameObject field = new GameObject("ManagerBattlefield");
        Add<ObjectShake>(field);
        Add<ManagerBattlefield>(field);
        GameObject manager = new GameObject("PreviewManager");
        // The object is kept inactive while bubble and label are assigned, so its components only
        // start once it is activated with both in place.
        manager.SetActive(false);
        TextManager text = Add<TextManager>(manager);
        text.bubble = Make("Bubble", manager);
        text.bubble.SetActive(false);
        text.label = Add<UILabel>(Make("Bubble/Label", manager));
        Add<PreviewManager>(manager);
        manager.SetActive(true);

        // The fade raises the talk, the camera turns left, and the first row talks by the core room.
        Until(() => text.bubble.activeSelf);
        // The fade brings up the first talk with the camera turned to x -8.5; the bubble is at
        // (99, 10, 0) with font size 15.
        Assert.Equal(-8.5f, cam.transform.position.x, 3);
        Assert.Equal("有人来攻城了，快保护指挥中心！", text.label.text);
        Assert.Equal(new Vector3(99, 10, 0), text.bubble.transform.position);
        Assert.Equal(15, text.label.fontSize);

        Click(text.bubble);
        Until(() => text.bubble.activeSelf);
        Assert.Equal("冲啊，拆掉他们的城堡！", text.label.text);
        // The second row brings in a PenguinWarrior.
        Assert.NotNull(GameObject.Find("PenguinWarrior(Clone)"));
        Click(text.bubble);
        Until(() => text.bubble.activeSelf);
        Assert.Equal("箭塔准备，放箭！", text.label.text);
        // By the third row the camera has turned to the right of x 0.
        Assert.True(cam.transform.position.x > 0);

        // The last row sends the units back; the first one home ends the preview.
        Click(text.bubble);
        Until(() => IsShown(WindowID.WindowID_PreviewEnd));
        List<float> xs = new List<float>();
        // Each penguin found is renamed, so the next Find returns a different one, and the loop
        // ends when none are left.
        for (GameObject p = GameObject.Find("PenguinWarrior(Clone)"); p != null; p = GameObject.Find("PenguinWarrior(Clone)"))
        {
            p.name = "Seen";
            xs.Add(p.transform.position.x);
        }
        // When the end window shows, at least one penguin is between x 19 and 21; the level scene
        // follows.
        Assert.Contains(xs, x => x > 19f && x < 21f);
        Until(() => Application.loadedLevelName == "SceneLevel");
    }
}
