/*
 * Static event bus keyed by enum value (EventTypes and EditorEvents keys live side by side). A raise
 * calls a snapshot of the handlers, so a handler may add or remove handlers while it runs.
 */
using System;
using System.Collections.Generic;

namespace Core.MVC
{
    public static class NotifyManager
    {
        private static Dictionary<Enum, List<EventHandle>> _handlers = new Dictionary<Enum, List<EventHandle>>();

        public static void AddEventHandler(Enum evt, EventHandle handle)
        {
            List<EventHandle> list;
            if (!_handlers.TryGetValue(evt, out list))
            {
                list = new List<EventHandle>();
                _handlers.Add(evt, list);
            }
            list.Add(handle);
        }

        public static void RemoveEventHandler(Enum evt, EventHandle handle)
        {
            List<EventHandle> list;
            if (_handlers.TryGetValue(evt, out list))
            {
                list.Remove(handle);
            }
        }

        public static void RaiseEvent(Enum evt, params object[] objs)
        {
            List<EventHandle> list;
            if (!_handlers.TryGetValue(evt, out list))
            {
                return;
            }
            foreach (EventHandle handle in list.ToArray())
            {
                handle(objs);
            }
        }
    }
}
