/* Stand-in for UnityEngine.GameObject: a named, tagged, layered node holding components and a Transform. */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true;
        internal bool _keepOnLoad;
        private readonly Transform _transform;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            tag = "Untagged";
            _transform = new Transform();
            Attach(_transform);
            Engine._objects.Add(this);
        }

        /// <summary>
        /// Any string is stored as the tag here; Unity throws a UnityException when a tag is set
        /// that is not defined in the project's tag list.
        /// </summary>
        public string tag { get; set; }
        /// <summary>
        /// Any int is stored as the layer here, with no range check; Unity accepts only layers 0 to
        /// 31 and logs an error for any other value.
        /// </summary>
        public int layer { get; set; }
        public Transform transform { get { return _transform; } }
        public GameObject gameObject { get { return this; } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public bool activeSelf { get { return _activeSelf; } }

        public bool activeInHierarchy
        {
            get { return _activeSelf && (ReferenceEquals(_transform._parent, null) || _transform._parent._gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value)
            {
                return;
            }
            List<KeyValuePair<GameObject, bool>> before = Engine.ActiveStates(this);
            _activeSelf = value;
            Engine.ApplyActiveChange(before);
        }

        internal void Attach(Component c)
        {
            c._gameObject = this;
            _components.Add(c);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            FillEmptyLists(c);
            if (activeInHierarchy)
            {
                Engine.Activate(c);
            }
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in _components)
            {
                if (type.IsInstanceOfType(c) && !c._destroyed)
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>() where T : Component
        {
            List<T> found = new List<T>();
            Collect(found, false, true);
            return found.ToArray();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            List<T> found = new List<T>();
            Collect(found, false, false, true);
            return found.Count > 0 ? found[0] : null;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component
        {
            List<T> found = new List<T>();
            Collect(found, includeInactive, false);
            return found.ToArray();
        }

        private bool Collect<T>(List<T> found, bool includeInactive, bool selfOnly, bool first = false) where T : Component
        {
            if (!selfOnly && !includeInactive && !activeInHierarchy)
            {
                return false;
            }
            foreach (Component c in _components)
            {
                if (c is T t && !c._destroyed)
                {
                    found.Add(t);
                    if (first)
                    {
                        return true;
                    }
                }
            }
            if (!selfOnly)
            {
                foreach (Transform child in _transform._children)
                {
                    if (child._gameObject.Collect(found, includeInactive, false, first) && first)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public void SendMessage(string methodName)
        {
            Engine.SendMessage(this, methodName, null);
        }

        public void SendMessage(string methodName, object value)
        {
            Engine.SendMessage(this, methodName, new object[] { value });
        }

        public static GameObject Find(string name)
        {
            bool rooted = name.StartsWith("/");
            string[] parts = name.TrimStart('/').Split('/');
            foreach (GameObject go in Engine._objects)
            {
                if (go.name != parts[parts.Length - 1] || !go.activeInHierarchy)
                {
                    continue;
                }
                Transform t = go._transform;
                int i = parts.Length - 1;
                while (i >= 0 && !ReferenceEquals(t, null) && t.name == parts[i])
                {
                    t = t._parent;
                    i--;
                }
                if (i < 0 && (!rooted || ReferenceEquals(t, null)))
                {
                    return go;
                }
            }
            return null;
        }
    }
}
