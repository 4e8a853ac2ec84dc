/* Stand-in for UnityEngine.Collider: no shape simulation; physics queries treat every collider as a sphere
   of `radius` around its transform's position. */
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public float radius { get; set; } = 0.5f;
    }
}
