/*
 * Runs the main menu: its buttons raise scene-change events for the castle editor or the level
 * scene, and Escape opens a confirmation dialog whose confirm action quits the application.
 */
using UnityEngine;
using Core.MVC;

public class UIPanelMenu : UIPanelBase
{
    public override void Show()
    {
        base.Show();        
    }

    public override void Hide()
    {
        base.Hide();
    }

    public void OnClickEdit()
    {
        NotifyManager.RaiseEvent(EventTypes.ChangeSceneBegin, SceneNames.SceneCastleEdit);
    }

    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // An already open dialog is found by its clone name, so repeated Escape presses open
            // no second dialog.
            GameObject obj = GameObject.Find("TwoBtnDialog(Clone)");
            if(obj != null)
            {
                return;
            }
            TwoBtnDialog dialog = TwoBtnDialog.Show("确定要退出游戏吗？");
            dialog.AddAction(ExitGame);
        }   
    }

    public void ExitGame()
    {
        Application.Quit();
    }

    public void OnClickEnterGame()
    {
        NotifyManager.RaiseEvent(EventTypes.ChangeSceneBegin, SceneNames.SceneLevel);
    }
}
