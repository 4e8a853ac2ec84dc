/* Stands in for NGUI's EventDelegate: a callback kept in a list that tweens execute when they finish. */
using System.Collections.Generic;

public class EventDelegate
{
    public delegate void Callback();

    private Callback _callback;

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
        }
    }
}
