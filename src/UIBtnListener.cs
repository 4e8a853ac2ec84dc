/*
 * A click listener that hands its handler the clicked object and a number fixed when it was set.
 */
using System;
using UnityEngine;

public class UIBtnListener : MonoBehaviour
{
    private Action<GameObject, int> _onClick;
    private int _param;

    public static UIBtnListener Get(GameObject go)
    {
        UIBtnListener listener = go.GetComponent<UIBtnListener>();
        if (listener == null)
        {
            listener = go.AddComponent<UIBtnListener>();
        }
        return listener;
    }

    public void SetClickListener(Action<GameObject, int> handler, int param)
    {
        _onClick = handler;
        _param = param;
    }

    void OnClick()
    {
        if (_onClick != null)
        {
            _onClick(gameObject, _param);
        }
    }
}
