/* Stand-in for UnityEngine.Transform: the hierarchy node of a GameObject. World position = parent world
   position + local position; world rotation = parent rotation * local rotation. */
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();
        private Vector3 _localPosition;
        private Quaternion _localRotation = Quaternion.identity;
        private Vector3 _localScale = Vector3.one;

        internal Transform()
        {
        }

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value); }
        }

        private void SetParent(Transform newParent)
        {
            if (ReferenceEquals(newParent, _parent))
            {
                return;
            }
            for (Transform p = newParent; !ReferenceEquals(p, null); p = p._parent)
            {
                if (ReferenceEquals(p, this))
                {
                    Debug.LogError("Cannot make " + name + " a child of its own descendant");
                    return;
                }
            }
            Vector3 pos = position;
            Quaternion rot = rotation;
            List<KeyValuePair<GameObject, bool>> before = Engine.ActiveStates(_gameObject);
            Link(newParent);
            position = pos;
            rotation = rot;
            Engine.ApplyActiveChange(before);
        }

        internal void Link(Transform newParent)
        {
            if (!ReferenceEquals(_parent, null))
            {
                _parent._children.Remove(this);
            }
            _parent = newParent;
            if (!ReferenceEquals(newParent, null))
            {
                newParent._children.Add(this);
            }
        }

        public int childCount { get { return _children.Count; } }

        public Transform GetChild(int index)
        {
            return _children[index];
        }

        public Transform Find(string name)
        {
            return FindPath(name.Split('/'), 0);
        }

        public Transform FindChild(string name)
        {
            return Find(name);
        }

        private Transform FindPath(string[] parts, int index)
        {
            if (index == parts.Length)
            {
                return this;
            }
            foreach (Transform child in _children)
            {
                if (child.name == parts[index])
                {
                    Transform found = child.FindPath(parts, index + 1);
                    if (!ReferenceEquals(found, null))
                    {
                        return found;
                    }
                }
            }
            return null;
        }

        public IEnumerator GetEnumerator()
        {
            return new List<Transform>(_children).GetEnumerator();
        }

        public Vector3 localPosition
        {
            get { return _localPosition; }
            set { _localPosition = value; }
        }

        public Vector3 position
        {
            // Parent rotation and scale are ignored here; in Unity a child at local (1, 0, 0)
            // under a parent turned 90° about y sits at parent + (0, 0, -1), not parent + (1, 0,
            // 0).
            get { return ReferenceEquals(_parent, null) ? _localPosition : _parent.position + _localPosition; }
            set { _localPosition = ReferenceEquals(_parent, null) ? value : value - _parent.position; }
        }

        public Quaternion localRotation
        {
            get { return _localRotation; }
            set { _localRotation = value; }
        }

        public Quaternion rotation
        {
            get { return ReferenceEquals(_parent, null) ? _localRotation : _parent.rotation * _localRotation; }
            set { _localRotation = ReferenceEquals(_parent, null) ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localScale
        {
            get { return _localScale; }
            set { _localScale = value; }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 dir = worldPosition - position;
            if (dir.sqrMagnitude > 1e-10f)
            {
                rotation = Quaternion.LookRotation(dir);
            }
        }

    }
}
