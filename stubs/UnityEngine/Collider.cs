/* Stand-in for UnityEngine.Collider: no shape simulation; physics queries treat a collider as a sphere of
   `radius` around its transform's position (BoxCollider is a box). */
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public float radius { get; set; } = 0.5f;

        internal virtual float Distance(Vector3 point)
        {
            return Vector3.Distance(point, transform.position) - radius;
        }

        // Where a ray from outside first meets the surface; a ray starting inside does not hit, as in Unity.
        internal virtual bool Hit(Vector3 origin, Vector3 direction, out float distance)
        {
            Vector3 m = origin - transform.position;
            float b = Vector3.Dot(m, direction);
            float outside = m.sqrMagnitude - radius * radius;
            float disc = b * b - outside;
            distance = outside <= 0f || b > 0f || disc < 0f ? 0f : -b - (float)Math.Sqrt(disc);
            return distance > 0f;
        }

        // The height of its middle: a controller whose centre is above it is pushed out upwards.
        internal virtual float Middle { get { return transform.position.y; } }

        // The height of the surface's top above the point's x and z, if the collider lies under them.
        internal virtual bool Top(Vector3 point, out float top)
        {
            Vector3 d = point - transform.position;
            float flat = radius * radius - d.x * d.x - d.z * d.z;
            top = flat < 0f ? 0f : transform.position.y + (float)Math.Sqrt(flat);
            return flat >= 0f;
        }
    }
}
