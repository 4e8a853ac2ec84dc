/* Stand-in for UnityEngine.RaycastHit: where a ray met a collider. */
namespace UnityEngine
{
    public struct RaycastHit
    {
        internal Collider _collider;

        public Vector3 point { get; set; }
        public float distance { get; set; }
        public Collider collider { get { return _collider; } }
        public Transform transform { get { return _collider == null ? null : _collider.transform; } }
    }
}
