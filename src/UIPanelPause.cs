/*
 * Handles pause panel actions; each one first restores Time.timeScale to 1, so the game runs at
 * normal speed after continuing, restarting the battlefield scene or returning to the map.
 */
using UnityEngine;
using Core.MVC;
public class UIPanelPause : UIPanelBase
{
    public override void Show()
    {
        base.Show();        
    }

    public override void Hide()
    {
        base.Hide();        
    }

    //继续游戏
    public void ContinueGame()
    {
        Time.timeScale = 1;
        ManagerBattlefield.Instance.NextState = GameState.GS_Game_Play;
        Hide();
    }

    //重新开始游戏
    public void RestartGame()
    {
        Time.timeScale = 1;
        // Battle state is restarted before the scene reload event is raised.
        ManagerBattlefield.Instance.Restart();
        NotifyManager.RaiseEvent(EventTypes.ChangeSceneBegin, SceneNames.SceneBattlefield);
    }

    //返回地图
    public void ReturnMap()
    {
        Time.timeScale = 1;
        NotifyManager.RaiseEvent(EventTypes.ReturnMap);
    }
}
