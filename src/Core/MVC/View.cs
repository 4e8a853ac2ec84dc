/*
 * Base of the views. Init takes the model (dropping the bindings made to an earlier one), BindModel
 * binds a handler to the model's Refresh, and BeReclaimed or destruction unbinds them all.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Core.MVC
{
    public class View : MonoBehaviour
    {
        protected Model _myModel;

        private List<KeyValuePair<Enum, EventHandle>> _bindings = new List<KeyValuePair<Enum, EventHandle>>();
        private Model _boundModel;

        public Model MyModel
        {
            get { return _myModel; }
        }

        public virtual void Init(Model model)
        {
            BeReclaimed();
            _myModel = model;
        }

        public void BindModel(Enum evt, EventHandle handle)
        {
            _myModel.Bind(evt, handle);
            _boundModel = _myModel;
            _bindings.Add(new KeyValuePair<Enum, EventHandle>(evt, handle));
        }

        public void BeReclaimed()
        {
            foreach (KeyValuePair<Enum, EventHandle> binding in _bindings)
            {
                _boundModel.Unbind(binding.Key, binding.Value);
            }
            _bindings.Clear();
        }

        protected virtual void OnDestroy()
        {
            BeReclaimed();
        }
    }
}
