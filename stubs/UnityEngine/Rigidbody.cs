/* Stand-in for UnityEngine.Rigidbody: each frame, on an active object, it moves its object by its velocity,
   which gains Physics.gravity while useGravity is set. When its collider first touches another enabled
   collider, its object gets OnCollisionEnter; nothing is pushed back or bounced. */
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Rigidbody : Component
    {
        private List<Collider> _touching = new List<Collider>();

        public Vector3 velocity { get; set; }
        public bool useGravity { get; set; } = true;

        internal void Simulate(float deltaTime)
        {
            Vector3 gain = useGravity ? Physics.gravity * deltaTime : Vector3.zero;
            Vector3 motion = (velocity + gain * 0.5f) * deltaTime;
            velocity += gain;
            Collider own = GetComponent<Collider>();
            if (own == null || !own.enabled)
            {
                transform.position += motion;
                return;
            }
            // Steps no longer than the collider's radius, so that nothing is passed through.
            List<Collider> others = Physics.Colliders(Physics.AllLayers).FindAll(c => !ReferenceEquals(c.gameObject, gameObject));
            int steps = Mathf.Max(1, (int)System.Math.Ceiling(motion.magnitude / own.radius));
            for (int i = 0; i < steps; i++)
            {
                transform.position += motion / steps;
                List<Collider> touching = others.FindAll(c => c.Distance(transform.position) <= own.radius);
                bool entered = touching.Exists(c => !_touching.Contains(c));
                _touching = touching;
                if (entered)
                {
                    Engine.SendMessage(gameObject, "OnCollisionEnter", new object[] { new Collision() }, false);
                    return;
                }
            }
        }
    }
}
