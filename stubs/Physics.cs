// Stand-in for Unity's physics, kept plain: colliders are axis-aligned boxes, bodies move by
// gravity, forces and drag, and rest on colliders that have no body.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force, Acceleration, Impulse, VelocityChange
    }

    public class Collider : Component
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;
        public bool enabled = true;
        /// <summary>
        /// The box stays axis-aligned whatever the transform's rotation. Unity's colliders turn
        /// with their transform.
        /// </summary>
        internal Vector3 middle => transform.position + center;
        internal Rigidbody body => GetComponentInParent<Rigidbody>();
    }

    /// <summary>
    /// Shaped as the same box as every other collider, by size. Unity's capsule is shaped by
    /// radius, height and direction.
    /// </summary>
    public class CapsuleCollider : Collider
    {
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public float drag;
        public bool useGravity = true;
        public bool isKinematic;
        internal Vector3 acceleration;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (mode == ForceMode.Force || mode == ForceMode.Impulse)
            {
                force = force / mass;
            }
            if (mode == ForceMode.Impulse || mode == ForceMode.VelocityChange)
            {
                velocity = velocity + force;
            }
            else
            {
                acceleration = acceleration + force;
            }
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
    }

    public class Collision
    {
        public Collider collider;
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders() => Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<Collider>().Where(c => c.enabled).ToList();

        /// <summary>
        /// How far two boxes reach into each other on each axis; touching counts as overlap.
        /// </summary>
        static Vector3 Overlap(Collider a, Collider b)
        {
            Vector3 d = a.middle - b.middle, reach = (a.size + b.size) / 2;
            return new Vector3(reach.x - MathF.Abs(d.x), reach.y - MathF.Abs(d.y), reach.z - MathF.Abs(d.z));
        }

        static bool Touching(Collider a, Collider b)
        {
            Vector3 o = Overlap(a, b);
            return o.x > -0.01f && o.y > -0.01f && o.z > -0.01f;
        }

        internal static void Clear() => contacts.Clear();

        internal static void Step(float dt)
        {
            foreach (Rigidbody rb in Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody>()).Where(rb => rb && !rb.isKinematic))
            {
                rb.velocity = (rb.velocity + (rb.useGravity ? new Vector3(0, -9.81f, 0) : Vector3.zero) * dt + rb.acceleration * dt) * MathF.Max(0, 1 - rb.drag * dt);
                rb.transform.position = rb.transform.position + rb.velocity * dt;
                rb.acceleration = Vector3.zero;
            }
            List<Collider> all = Colliders();
            // A solid collider without a body pushes a moving body out along the shallowest axis.
            foreach (Collider a in all.Where(c => !c.isTrigger && c.body && !c.body.isKinematic))
            {
                foreach (Collider b in all.Where(c => !c.isTrigger && !c.body))
                {
                    Vector3 o = Overlap(a, b);
                    if (o.x <= 0 || o.y <= 0 || o.z <= 0)
                    {
                        continue;
                    }
                    int axis = o.x < o.y && o.x < o.z ? 0 : o.y < o.z ? 1 : 2;
                    float side = MathF.Sign((a.middle - b.middle)[axis]) == 0 ? 1 : MathF.Sign((a.middle - b.middle)[axis]);
                    Vector3 n = axis == 0 ? Vector3.right : axis == 1 ? Vector3.up : Vector3.forward;
                    Rigidbody rb = a.body;
                    rb.transform.position = rb.transform.position + n * (o[axis] * side);
                    if (rb.velocity[axis] * side < 0)
                    {
                        rb.velocity = rb.velocity - n * rb.velocity[axis];
                    }
                }
            }
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    Rigidbody ra = a.body, rb = b.body;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (ra == rb || !Touching(a, b) || !trigger && (!ra || ra.isKinematic) && (!rb || rb.isKinematic))
                    {
                        continue;
                    }
                    now.Add((a, b));
                    bool first = !contacts.Contains((a, b));
                    // Only OnTriggerEnter, OnTriggerStay and OnCollisionEnter are ever sent. Unity
                    // also sends OnTriggerExit, OnCollisionStay and OnCollisionExit.
                    if (trigger && first)
                    {
                        Tell(a, b, "OnTriggerEnter", false);
                    }
                    if (trigger)
                    {
                        Tell(a, b, "OnTriggerStay", false);
                    }
                    else if (first)
                    {
                        Tell(a, b, "OnCollisionEnter", true);
                    }
                }
            }
            contacts = now;
        }

        /// <summary>
        /// Each side hears of the other on its own object and, where different, its body's object.
        /// </summary>
        static void Tell(Collider a, Collider b, string message, bool collision)
        {
            foreach ((Collider self, Collider other) in new[] { (a, b), (b, a) })
            {
                object arg = collision ? new Collision { collider = other } : other;
                foreach (GameObject o in new[] { self.gameObject, self.body?.gameObject }.Distinct())
                {
                    if (o && o.activeInHierarchy)
                    {
                        foreach (Behaviour c in o.components.OfType<Behaviour>().ToList())
                        {
                            Engine.Send(c, message, arg);
                        }
                    }
                }
            }
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            Vector3 dir = direction.normalized;
            foreach (Collider c in Colliders().Where(c => (1 << c.gameObject.layer & layerMask) != 0))
            {
                Vector3 low = c.middle - c.size / 2, high = c.middle + c.size / 2;
                float near = 0, far = maxDistance;
                bool inside = true;
                for (int axis = 0; axis < 3; axis++)
                {
                    inside &= origin[axis] >= low[axis] && origin[axis] <= high[axis];
                    float t1 = (low[axis] - origin[axis]) / dir[axis], t2 = (high[axis] - origin[axis]) / dir[axis];
                    if (dir[axis] == 0)
                    {
                        t1 = origin[axis] >= low[axis] && origin[axis] <= high[axis] ? float.NegativeInfinity : float.PositiveInfinity;
                        t2 = float.PositiveInfinity;
                    }
                    near = MathF.Max(near, MathF.Min(t1, t2));
                    far = MathF.Min(far, MathF.Max(t1, t2));
                }
                if (!inside && near <= far)
                {
                    hitInfo = new RaycastHit { point = origin + dir * near, collider = c };
                    maxDistance = near;
                }
            }
            return hitInfo.collider;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius) => Colliders().Where(c =>
        {
            Vector3 d = position - c.middle, half = c.size / 2;
            Vector3 outside = new Vector3(MathF.Max(0, MathF.Abs(d.x) - half.x), MathF.Max(0, MathF.Abs(d.y) - half.y), MathF.Max(0, MathF.Abs(d.z) - half.z));
            return outside.magnitude <= radius;
        }).ToArray();
    }
}
