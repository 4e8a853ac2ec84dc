/* Stand-in for UnityEngine.CharacterController: a collider of `radius` around its transform, so its bottom
   is `radius` below it. Move shifts the transform and sets it on the top of a collider under it that is
   not above its own top; isGrounded says that its bottom rests on such a top. */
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
            // A fall stops on a top below the controller, and a top that has come up into it (one below its own
            // top) lifts it out, as Unity pushes a controller out of what it overlaps.
            if (Below(pos, transform.position.y + radius, out top) && pos.y - radius < top)
            {
                pos.y = top + radius;
                flags = CollisionFlags.Below;
            }
            transform.position = pos;
            return flags;
        }

        // The highest top of another collider under the point that is not above the given height; another
        // controller's top counts only below this one's bottom, as controllers do not lift each other.
        private bool Below(Vector3 point, float height, out float top)
        {
            float bottom = transform.position.y - radius;
            bool found = false;
            top = 0f;
            foreach (Collider c in Physics.Colliders(Physics.AllLayers))
            {
                float t;
                if (!ReferenceEquals(c, this) && c.Top(point, out t) && t <= (c is CharacterController ? bottom : height) + Skin && (!found || t > top))
                {
                    top = t;
                    found = true;
                }
            }
            return found;
        }
    }
}
