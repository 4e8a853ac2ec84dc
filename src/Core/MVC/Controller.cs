/*
 * Base of the controllers. Init registers the subclass's handlers on NotifyManager; Release removes
 * every handler added, so it can be called again safely.
 */
using System;
using System.Collections.Generic;

namespace Core.MVC
{
    public class Controller
    {
        private List<KeyValuePair<Enum, EventHandle>> _handlers = new List<KeyValuePair<Enum, EventHandle>>();

        public void Init()
        {
            RegistEventHandle();
        }

        public virtual void RegistEventHandle()
        {
        }

        protected void AddEventHandler(Enum evt, EventHandle handle)
        {
            NotifyManager.AddEventHandler(evt, handle);
            _handlers.Add(new KeyValuePair<Enum, EventHandle>(evt, handle));
        }

        public void Release()
        {
            foreach (KeyValuePair<Enum, EventHandle> handler in _handlers)
            {
                NotifyManager.RemoveEventHandler(handler.Key, handler.Value);
            }
            _handlers.Clear();
        }
    }
}
