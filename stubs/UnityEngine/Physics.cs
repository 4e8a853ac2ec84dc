/* Stand-in for UnityEngine.Physics: nothing is simulated; queries test the enabled colliders on active
   objects as spheres (Collider.radius around the transform position). A ray starting inside a collider
   does not hit it, as in Unity. */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public const int AllLayers = ~0;

        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

        private static List<Collider> Colliders(int layerMask)
        {
            List<Collider> list = new List<Collider>();
            foreach (GameObject go in Engine._objects)
            {
                if (((1 << go.layer) & layerMask) == 0 || !go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go._components)
                {
                    if (c is Collider col && col.enabled && !col._destroyed)
                    {
                        list.Add(col);
                    }
                }
            }
            return list;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
        {
            return Colliders(layerMask).FindAll(c => Vector3.Distance(position, c.transform.position) <= radius + c.radius).ToArray();
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            Vector3 dir = direction.normalized;
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider c in Colliders(layerMask))
            {
                Vector3 m = origin - c.transform.position;
                float b = Vector3.Dot(m, dir);
                float outside = m.sqrMagnitude - c.radius * c.radius;
                float disc = b * b - outside;
                if (outside <= 0f || b > 0f || disc < 0f)
                {
                    continue;
                }
                float t = -b - (float)Math.Sqrt(disc);
                if (t <= maxDistance)
                {
                    Vector3 point = origin + dir * t;
                    hits.Add(new RaycastHit { _collider = c, point = point, distance = t });
                }
            }
            return hits.ToArray();
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (RaycastHit hit in RaycastAll(origin, direction, maxDistance, layerMask))
            {
                if (!found || hit.distance < hitInfo.distance)
                {
                    hitInfo = hit;
                    found = true;
                }
            }
            return found;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
        }

    }
}
