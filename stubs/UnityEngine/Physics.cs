/* Stand-in for UnityEngine.Physics: Simulate moves the rigidbodies each frame (see Rigidbody); queries test
   the enabled colliders on active objects by their shapes (Collider: a sphere of radius around the transform
   position; BoxCollider: a box). A ray starting inside a collider does not hit it, as in Unity. */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public const int AllLayers = ~0;

        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

        internal static List<Collider> Colliders(int layerMask)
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

        internal static void Simulate(float deltaTime)
        {
            foreach (GameObject go in Engine._objects.ToArray())
            {
                Rigidbody body = go.GetComponent<Rigidbody>();
                if (body != null && go.activeInHierarchy && !body._destroyed)
                {
                    body.Simulate(deltaTime);
                }
            }
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
        {
            return Colliders(layerMask).FindAll(c => c.Distance(position) <= radius).ToArray();
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            Vector3 dir = direction.normalized;
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider c in Colliders(layerMask))
            {
                float t;
                if (c.Hit(origin, dir, out t) && t <= maxDistance)
                {
                    hits.Add(new RaycastHit { _collider = c, point = origin + dir * t, distance = t });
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
