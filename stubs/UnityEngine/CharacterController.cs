/* Stand-in for UnityEngine.CharacterController: a collider of `radius` around its transform, so its bottom
   is `radius` below it. Move shifts the transform and sets it on the top of a collider under it whose
   middle lies below the controller, so that a fall stops there and a top that comes up into it lifts it
   out, as Unity pushes a controller out of what it overlaps; isGrounded says that its bottom rests on such
   a top. */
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
                return Below(transform.position, out top) && bottom - top <= Skin;
            }
        }

        public CollisionFlags Move(Vector3 motion)
        {
            Vector3 pos = transform.position + motion;
            float top;
            CollisionFlags flags = CollisionFlags.None;
            if (Below(pos, out top) && pos.y - radius < top)
            {
                pos.y = top + radius;
                flags = CollisionFlags.Below;
            }
            transform.position = pos;
            return flags;
        }

        // The highest top under the point of another collider whose middle is below this controller's centre;
        // another controller's top counts only below this one's bottom, as controllers do not lift each other.
        private bool Below(Vector3 point, out float top)
        {
            float bottom = transform.position.y - radius;
            bool found = false;
            top = 0f;
            foreach (Collider c in Physics.Colliders(Physics.AllLayers))
            {
                float t;
                if (!ReferenceEquals(c, this) && c.Top(point, out t) && (c is CharacterController ? t <= bottom + Skin : c.Middle < transform.position.y) && (!found || t > top))
                {
                    top = t;
                    found = true;
                }
            }
            return found;
        }
    }
}
