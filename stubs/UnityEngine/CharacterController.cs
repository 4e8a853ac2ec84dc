/* Stand-in for UnityEngine.CharacterController: Move shifts the transform; nothing blocks it but the ground,
   which is there while isGrounded is true (set by a test; true by default). */
namespace UnityEngine
{
    public sealed class CharacterController : Collider
    {
        public bool isGrounded { get; set; } = true;

        public CollisionFlags Move(Vector3 motion)
        {
            CollisionFlags flags = CollisionFlags.None;
            if (isGrounded && motion.y < 0f)
            {
                motion.y = 0f;
                flags = CollisionFlags.Below;
            }
            transform.position += motion;
            return flags;
        }
    }
}
