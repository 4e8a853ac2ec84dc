/* Stand-in for UnityEngine.Collision: contact details; no contacts happen here. */
namespace UnityEngine
{
    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }
}
