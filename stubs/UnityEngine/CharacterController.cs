/* Stand-in for UnityEngine.CharacterController: a collider of `radius` around its transform, so its bottom
   is `radius` below it. Move shifts the transform; only a fall is stopped, on the top of a collider below
   the controller; isGrounded says that its bottom rests on such a top. */
namespace UnityEngine
{
    public sealed class CharacterController : Collider
    {
        private const float Skin = 0.01f;

        public bool isGrounded
        {
            get
            {
                float bottom = transform.position.y - radius;
                float top;
                return Below(transform.position, bottom, out top) && bottom - top <= Skin;
            }
        }

        public CollisionFlags Move(Vector3 motion)
        {
            Vector3 pos = transform.position + motion;
            float top;
            CollisionFlags flags = CollisionFlags.None;
            if (motion.y < 0f && Below(pos, transform.position.y - radius, out top) && pos.y - radius < top)
            {
                pos.y = top + radius;
                flags = CollisionFlags.Below;
            }
            transform.position = pos;
            return flags;
        }

        // The highest top of another collider under the point that is not above the given bottom.
        private bool Below(Vector3 point, float bottom, out float top)
        {
            bool found = false;
            top = 0f;
            foreach (Collider c in Physics.Colliders(Physics.AllLayers))
            {
                float t;
                if (!ReferenceEquals(c, this) && c.Top(point, out t) && t <= bottom + Skin && (!found || t > top))
                {
                    top = t;
                    found = true;
                }
            }
            return found;
        }
    }
}
