/* Stand-in for UnityEngine.BoxCollider: an axis-aligned box of `size` around the transform's position
   plus `center`, as the physics queries see it (the ground of the battle backgrounds is one). */
using System;

namespace UnityEngine
{
    public sealed class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        /// <summary>
        /// The box ignores the transform's rotation and scale, unlike Unity, whose BoxCollider
        /// turns and scales with its transform.
        /// </summary>
        private Vector3 Min { get { return transform.position + center - size * 0.5f; } }
        private Vector3 Max { get { return transform.position + center + size * 0.5f; } }

        internal override float Distance(Vector3 point)
        {
            Vector3 min = Min, max = Max;
            Vector3 nearest = new Vector3(Mathf.Clamp(point.x, min.x, max.x), Mathf.Clamp(point.y, min.y, max.y), Mathf.Clamp(point.z, min.z, max.z));
            return Vector3.Distance(point, nearest);
        }

        internal override bool Hit(Vector3 origin, Vector3 direction, out float distance)
        {
            float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
            float[] min = { Min.x, Min.y, Min.z }, max = { Max.x, Max.y, Max.z };
            float near = 0f, far = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f)
                {
                    if (o[i] < min[i] || o[i] > max[i])
                    {
                        far = -1f;
                    }
                    continue;
                }
                float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            distance = near;
            return near > 0f && near <= far;
        }

        internal override float Middle { get { return transform.position.y + center.y; } }

        internal override bool Top(Vector3 point, out float top)
        {
            Vector3 min = Min, max = Max;
            top = max.y;
            return point.x >= min.x && point.x <= max.x && point.z >= min.z && point.z <= max.z;
        }
    }
}
