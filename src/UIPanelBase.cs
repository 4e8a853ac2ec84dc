/*
 * Base panel with virtual Show and Hide; Active reads this object's own activeSelf flag, and
 * GameOver is an empty hook for subclasses to override.
 */
using UnityEngine;

public class UIPanelBase : MonoBehaviour
{
    public virtual void Show()
    {
        if (!gameObject.activeSelf)
            gameObject.SetActive(true);
    }

    public virtual void Hide()
    {
        gameObject.SetActive(false);
    }

    public bool Active
    {
        get { return gameObject.activeSelf; }
    }


    public virtual void GameOver()
    {
        
    }
}
