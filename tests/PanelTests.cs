/* The older panels — enter, edit and the quit dialog; start and goals; continue, restart, return. */
using Core.MVC;
using UnityEngine;
using Xunit;

/// <summary>
/// TestBase's constructor resets the engine, PlayerPrefs and controllers before each test, so
/// nothing set here carries into the next test.
/// </summary>
public class PanelTests : TestBase
{
    [Fact]
    public void MenuPanelEntersEditsAndAsksBeforeQuitting()
    {
        Boot();
        UIPanelMenu menu = Add<UIPanelMenu>(new GameObject("PanelMenu"));

        menu.OnClickEnterGame();
        // Three frames let the requested scene load finish before the loaded level name is read.
        Frames(3);
        Assert.Equal("SceneLevel", Application.loadedLevelName);
        // A new menu panel is added after each load, because the scene change is expected to
        // remove objects that are not kept across loads.
        menu = Add<UIPanelMenu>(new GameObject("PanelMenu"));
        menu.OnClickEdit();
        Frames(3);
        Assert.Equal("SceneCastleEdit", Application.loadedLevelName);

        menu = Add<UIPanelMenu>(new GameObject("PanelMenu"));
        // Holding Escape for one frame is what opens the confirmation dialog with the quit
        // question.
        Input.SetKey(KeyCode.Escape, true);
        Frames(1);
        GameObject dialog = GameObject.Find("TwoBtnDialog(Clone)");
        Assert.Equal("确定要退出游戏吗？", dialog.GetComponent<TwoBtnDialog>().ContentLabel.text);
        Input.SetKey(KeyCode.Escape, false);
        // The key is released and pressed again so that this counts as a new press while the
        // dialog is still open.
        Input.SetKey(KeyCode.Escape, true);
        Frames(1);
        Input.SetKey(KeyCode.Escape, false);
        // Pressing Ok on the dialog is what requests the quit, read back through
        // Engine.QuitRequested.
        Click(dialog.transform.Find("Ok").gameObject);
        Assert.True(Engine.QuitRequested);
        // No second dialog was opened while one was up.
        Frames(1);
        Assert.Null(GameObject.Find("TwoBtnDialog(Clone)"));
    }

    [Fact]
    public void GameAndPausePanelsStartTheBattleAndLeaveIt()
    {
        // The battle helper builds a field for level 10, and the in-game UI's parts are wired into
        // the panel by hand.
        ManagerBattlefield field = BattleTests.Battle.BuildField(10);
        UIGame game = BattleTests.Battle.Game();
        UIPanelGame panel = Add<UIPanelGame>(new GameObject("PanelGame"));
        panel.attackItemTable = game.attackItemTable;
        panel.attackItemSelect = game.attackItemSelect;
        panel.gameTarget = game.GameTarget;
        panel.countdown = GameUtility.FindDeepChild<Countdown>(game.gameObject, "Top/Countdown");
        panel.Show();
        Transform list = game.attackItemSelect.itemGrid.transform;
        // Clicking the first entry of the select grid picks the attack item, which the AttackID
        // check then expects to be 10010001.
        Click(list.GetChild(0).gameObject);
        panel.OnStartGame();
        // Eleven frames of 0.1 s give 1.1 s of game time, after which the countdown label is
        // expected to read 179.
        Frames(11, 0.1f);
        Assert.Equal(GameState.GS_Game_Play, field.GetState);
        Assert.Equal("179", panel.countdown.lblNum.text);
        Assert.Equal(10010001, ModelBattlefield.Instance.AttackID);

        UIPanelPause pause = Add<UIPanelPause>(new GameObject("PanelPause"));
        // Pause is entered by setting the field's next state, and one frame applies it and stops
        // time.
        field.NextState = GameState.GS_Game_Pause;
        Frames(1);
        Assert.Equal(0f, Time.timeScale);
        pause.ContinueGame();
        Frames(1);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(GameState.GS_Game_Play, field.GetState);
        Assert.False(pause.Active);

        // Restart and return leave a paused game with time running again.
        ModelBattlefield.Instance.modelInventory.UseInventory(10010001);
        field.NextState = GameState.GS_Game_Pause;
        Frames(1);
        pause.RestartGame();
        // The time scale is already back to 1 right after RestartGame, before any frame runs; only
        // the scene load needs the frames that follow.
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(6, ModelBattlefield.Instance.modelInventory.GetCount(10010001));
        Frames(3);
        Assert.Equal("SceneBattlefield", Application.loadedLevelName);

        // A fresh pause panel is added because the old one went with the previous scene, and time
        // is zeroed by hand so that ReturnMap's reset to 1 can be seen.
        pause = Add<UIPanelPause>(new GameObject("PanelPause"));
        Time.timeScale = 0f;
        pause.ReturnMap();
        Assert.Equal(1f, Time.timeScale);
        Frames(3);
        Assert.Equal("SceneLevel", Application.loadedLevelName);
    }
}
