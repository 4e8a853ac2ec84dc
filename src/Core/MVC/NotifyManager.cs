/*
 * Static event bus keyed by enum value (EventTypes and EditorEvents keys live side by side). It keeps
 * its handlers as a Model keeps its views' handlers: a raise calls a snapshot, so a handler may add or
 * remove handlers while it runs.
 */
using System;

namespace Core.MVC
{
    public static class NotifyManager
    {
        private static readonly Model _handlers = new Model();

        public static void AddEventHandler(Enum evt, EventHandle handle)
        {
            _handlers.Bind(evt, handle);
        }

        public static void RemoveEventHandler(Enum evt, EventHandle handle)
        {
            _handlers.Unbind(evt, handle);
        }

        public static void RaiseEvent(Enum evt, params object[] objs)
        {
            _handlers.Refresh(evt, objs);
        }
    }
}
