/* Stand-in for UnityEngine.Rigidbody: holds its values; nothing is simulated. */
namespace UnityEngine
{
    public sealed class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public bool useGravity { get; set; } = true;
    }
}
