// Plain stand-in for Unity's physics (UnityEngine): axis-aligned boxes, gravity and velocity changes only. Not the real engine.
using System.Collections.Generic;
using System.Linq;
using UnityStandIn;

namespace UnityEngine
{
    public enum ForceMode { VelocityChange = 2 }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float mass = 1, maxAngularVelocity = 7;
        public bool isKinematic, detectCollisions = true;
        internal Vector3 velocityChange, angularVelocityChange;

        public void AddForce(Vector3 force, ForceMode mode) => velocityChange += force;
        public void AddTorque(Vector3 torque, ForceMode mode) => angularVelocityChange += torque;
    }

    public abstract class Collider : Component
    {
        public bool isTrigger;
        public Vector3 center;
        internal abstract Vector3 Size { get; }
        /// <summary>
        /// An axis-aligned box that ignores the object's rotation, whereas Unity's bounds grow to
        /// enclose a rotated collider.
        /// </summary>
        public Bounds bounds => new Bounds(transform.TransformPoint(center), Vector3.Scale(Size, transform.lossyScale));
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 Size => size;
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f, height = 2;
        internal override Vector3 Size => new Vector3(radius * 2, Mathf.Max(height, radius * 2), radius * 2);
    }

    public struct ContactPoint
    {
        public Vector3 point, normal;
        public Collider otherCollider;
    }

    public class Collision
    {
        public ContactPoint[] contacts;
        public ContactPoint GetContact(int index) => contacts[index];
    }

    public struct LayerMask
    {
        public static int NameToLayer(string layerName) => Host.layers.TryGetValue(layerName, out int layer) ? layer : -1;
    }

    public static class Physics
    {
        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Simulate(float step)
        {
            List<Collider> colliders = Host.Components<Collider>().ToList();
            foreach (Rigidbody body in Host.Components<Rigidbody>().ToList())
            {
                if (!body.isKinematic)
                {
                    body.velocity += body.velocityChange + new Vector3(0, -9.81f * step, 0);
                    body.angularVelocity += body.angularVelocityChange;
                    if (body.angularVelocity.magnitude > body.maxAngularVelocity)
                        body.angularVelocity = body.angularVelocity.normalized * body.maxAngularVelocity;
                    body.transform.position += body.velocity * step;
                    body.transform.rotation = Quaternion.Euler(body.angularVelocity * (step * Mathf.Rad2Deg)) * body.transform.rotation;
                }
                body.velocityChange = body.angularVelocityChange = Vector3.zero;
                if (body.isKinematic || !body.detectCollisions)
                    continue;
                // A body is pushed out only from colliders without a Rigidbody, so two bodies pass
                // through each other here, unlike Unity.
                foreach (Collider own in colliders.Where(c => !c.isTrigger && c.attachedRigidbody == body))
                    foreach (Collider solid in colliders.Where(c => !c.isTrigger && !c.attachedRigidbody))
                        PushOut(body, own.bounds, solid);
            }

            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if ((a.isTrigger || b.isTrigger) && ra != rb && (!ra || ra.detectCollisions) && (!rb || rb.detectCollisions) && Overlaps(a.bounds, b.bounds))
                        now.Add((a, b));
                }
            foreach ((Collider a, Collider b) in now.Except(touching))
            {
                Host.Send(a.gameObject, "OnTriggerEnter", b);
                Host.Send(b.gameObject, "OnTriggerEnter", a);
            }
            foreach ((Collider a, Collider b) in touching.Except(now).Where(p => p.Item1 && p.Item2))
            {
                Host.Send(a.gameObject, "OnTriggerExit", b);
                Host.Send(b.gameObject, "OnTriggerExit", a);
            }
            touching = now;
        }

        static bool Overlaps(Bounds a, Bounds b)
        {
            Vector3 d = a.center - b.center, e = a.extents + b.extents;
            return Mathf.Abs(d.x) < e.x && Mathf.Abs(d.y) < e.y && Mathf.Abs(d.z) < e.z;
        }

        // Moves the body out of the solid along the shallowest axis and tells it where they touch.
        static void PushOut(Rigidbody body, Bounds a, Collider solid)
        {
            Bounds b = solid.bounds;
            if (!Overlaps(a, b))
                return;
            Vector3 d = a.center - b.center;
            Vector3 depth = a.extents + b.extents - new Vector3(Mathf.Abs(d.x), Mathf.Abs(d.y), Mathf.Abs(d.z));
            Vector3 normal;
            float push;
            if (depth.y <= depth.x && depth.y <= depth.z) { normal = Vector3.up * Mathf.Sign(d.y); push = depth.y; }
            else if (depth.x <= depth.z) { normal = Vector3.right * Mathf.Sign(d.x); push = depth.x; }
            else { normal = Vector3.forward * Mathf.Sign(d.z); push = depth.z; }

            body.transform.position += normal * push;
            float into = Vector3.Dot(body.velocity, normal);
            if (into < 0)
                body.velocity -= normal * into;
            Vector3 point = (Vector3.Max(a.min, b.min) + Vector3.Min(a.max, b.max)) / 2;
            point += normal * Vector3.Dot(b.center + Vector3.Scale(normal, b.extents) - point, normal);
            // Only OnCollisionStay is sent, and only to the moving body, on each step it overlaps;
            // Unity also sends OnCollisionEnter and OnCollisionExit and tells both objects.
            Host.Send(body.gameObject, "OnCollisionStay", new Collision { contacts = new[] { new ContactPoint { point = point, normal = normal, otherCollider = solid } } });
        }
    }
}
