/*
 * Stores the target scene name in LoadingStr and then loads the scene named "Loading".
 */
using UnityEngine;

public class LoadingScene : MonoBehaviour
{
    public string SceneName;

    public void OnLoadScene()
    {
        LoadingStr.LoadingName = SceneName;
        Application.LoadLevel("Loading");
    }
}
