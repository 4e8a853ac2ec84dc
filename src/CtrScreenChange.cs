/*
 * Handles scene changes. The begin event parses the scene name from the first argument, starts the
 * asynchronous load and notifies the UI manager, and the finish event passes the parsed scene to
 * the UI manager.
 */
using System;
using Core.MVC;

public class CtrScreenChange : Controller
{
    public override void RegistEventHandle()
    {
        AddEventHandler(EventTypes.ChangeSceneBegin, SceneChangeBeginHandle);
        AddEventHandler(EventTypes.ChangeSceneFinish, ChangeSceneFinishHandle);
    }

    private void SceneChangeBeginHandle(params object[] objs)
    {
        // Enum.Parse throws if the text is not a SceneNames member.
        SceneNames next = (SceneNames)Enum.Parse(typeof(SceneNames), objs[0].ToString());
        ToolScene.LoadNewSceneAnsy(next);
        UIManager.GetInstance().SceneChangeBegin();
    }

    private void ChangeSceneFinishHandle(params object[] objs)
    {
        SceneNames next = (SceneNames)Enum.Parse(typeof(SceneNames), objs[0].ToString());
        UIManager.GetInstance().SceneChangeFinish(next);
    }
}
