/*
 * Base of the models. Refresh calls the handlers that views bound to this model instance for the
 * event (a snapshot, so handlers may unbind); RaiseEvent goes out on NotifyManager, whose handler
 * table is one such model that no view watches.
 */
using System;
using System.Collections.Generic;

namespace Core.MVC
{
    public class Model
    {
        private Dictionary<Enum, List<EventHandle>> _bindings = new Dictionary<Enum, List<EventHandle>>();

        internal void Bind(Enum evt, EventHandle handle)
        {
            List<EventHandle> list;
            if (!_bindings.TryGetValue(evt, out list))
            {
                list = new List<EventHandle>();
                _bindings.Add(evt, list);
            }
            list.Add(handle);
        }

        internal void Unbind(Enum evt, EventHandle handle)
        {
            List<EventHandle> list;
            if (_bindings.TryGetValue(evt, out list))
            {
                list.Remove(handle);
            }
        }

        protected internal void Refresh(Enum evt, params object[] objs)
        {
            List<EventHandle> list;
            if (!_bindings.TryGetValue(evt, out list))
            {
                return;
            }
            foreach (EventHandle handle in list.ToArray())
            {
                handle(objs);
            }
        }

        protected void RaiseEvent(Enum evt, params object[] objs)
        {
            NotifyManager.RaiseEvent(evt, objs);
        }
    }
}
