/* Stands in for NGUI's EventDelegate: a callback kept in a list that tweens execute when they finish; one
 * wired in a prefab names a script (target) and its method (methodName). */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    public MonoBehaviour target;
    public string methodName;

    private Callback _callback;

    public EventDelegate()
    {
    }

    public EventDelegate(Callback callback)
    {
        _callback = callback;
    }

    public static EventDelegate Set(List<EventDelegate> list, Callback callback)
    {
        EventDelegate del = new EventDelegate(callback);
        list.Clear();
        list.Add(del);
        return del;
    }

    public static void Execute(List<EventDelegate> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i]._callback != null)
            {
                list[i]._callback();
            }
            else if (list[i].target != null)
            {
                Engine.Message(list[i].target, list[i].methodName);
            }
        }
    }
}
