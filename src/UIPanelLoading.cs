using UnityEngine;
using Core.MVC;
public class UIPanelLoading : UIPanelBase
{
    public override void Show()
    {
        base.Show();
    }

    // The Loading scene's panel goes on to the scene that LoadingScene named.
    void Start()
    {
        NotifyManager.RaiseEvent(EventTypes.ChangeSceneBegin, LoadingStr.LoadingName);
    }
}
