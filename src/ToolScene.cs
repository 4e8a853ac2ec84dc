/*
 * Loads a scene over a few frames on CoroutineManager and raises ChangeSceneFinish when it is in.
 */
using System.Collections;
using Core.Managers;
using Core.MVC;
using UnityEngine;

public static class ToolScene
{
    public static void LoadNewSceneAnsy(SceneNames scene)
    {
        CoroutineManager.StartCoroutine(LoadScene(scene));
    }

    private static IEnumerator LoadScene(SceneNames scene)
    {
        // A frame for the loading window to show before the old scene goes.
        yield return null;
        Application.LoadLevel(scene.ToString());
        yield return null;
        NotifyManager.RaiseEvent(EventTypes.ChangeSceneFinish, scene);
    }
}
