using UnityEngine;
using Core.MVC;
public class UIPanelLoading : UIPanelBase
{
    public override void Show()
    {
        base.Show();
    }

}
