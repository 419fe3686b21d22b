// Stand-in for the Unity engine, which cannot run here: plain physics with no collision response.
// Bodies move by their velocity; sphere and axis-aligned box colliders are tested for overlap each
// fixed step and send the trigger and collision messages, as Unity does, when one side has a body.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Impulse }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public bool isKinematic, useGravity = true;
        public float mass = 1, drag, angularDrag = 0.05f;

        // A force is spread over one fixed step, an impulse is given whole; a kinematic body takes neither.
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (!isKinematic)
                velocity += force / mass * (mode == ForceMode.Force ? Time.fixedDeltaTime : 1);
        }

        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            // Torque is divided by mass here, while Unity divides it by the body's inertia tensor,
            // so a turn here does not depend on the body's shape or size.
            if (!isKinematic)
                angularVelocity += torque / mass * (mode == ForceMode.Force ? Time.fixedDeltaTime : 1);
        }

        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
        {
            AddForce(force, mode);
            AddTorque(Vector3.Cross(position - transform.position, force), mode);
        }

        /// <summary>
        /// Pushes away from a point moved down by upwardsModifier, weaker with distance, nothing
        /// past the radius.
        /// </summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0, ForceMode mode = ForceMode.Force)
        {
            // Distance is measured to the object's position, where Unity measures to the nearest
            // point of its collider. A radius of zero reaches no body away from the point, where
            // Unity gives the full force at any distance.
            float distance = Vector3.Distance(transform.position, explosionPosition);
            if (distance > explosionRadius)
                return;
            Vector3 away = (transform.position - (explosionPosition - Vector3.up * upwardsModifier)).normalized;
            AddForce(away * explosionForce * (1 - distance / explosionRadius), mode);
        }

        internal void Integrate(float dt)
        {
            if (isKinematic)
                return;
            if (useGravity)
                velocity += Physics.gravity * dt;
            velocity *= MathF.Max(0, 1 - drag * dt);
            angularVelocity *= MathF.Max(0, 1 - angularDrag * dt);
            transform.position += velocity * dt;
            float degrees = angularVelocity.magnitude * dt * 180 / MathF.PI;
            if (degrees > 0)
                transform.rotation = Quaternion.AngleAxis(degrees, angularVelocity) * transform.rotation;
        }
    }

    public abstract class Collider : Behaviour
    {
        public bool isTrigger;

        /// <summary>
        /// The body on this object or the nearest parent.
        /// </summary>
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody>() is Rigidbody body)
                        return body;
                return null;
            }
        }

        /// <summary>
        /// The point of the shape nearest to p: p itself when inside.
        /// </summary>
        internal abstract Vector3 Closest(Vector3 p);

        /// <summary>
        /// How far along the ray the shape starts, or -1: a ray that starts inside does not hit.
        /// </summary>
        internal abstract float Ray(Vector3 origin, Vector3 direction);

        internal bool Overlaps(Collider other)
        {
            if (other is SphereCollider sphere)
                return (Closest(sphere.WorldCenter) - sphere.WorldCenter).magnitude < sphere.WorldRadius;
            if (this is SphereCollider)
                return other.Overlaps(this);
            BoxCollider a = (BoxCollider)this, b = (BoxCollider)other;
            Vector3 aMin = a.Min, aMax = a.Max, bMin = b.Min, bMax = b.Max;
            return aMin.x < bMax.x && bMin.x < aMax.x && aMin.y < bMax.y && bMin.y < aMax.y && aMin.z < bMax.z && bMin.z < aMax.z;
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        public Vector3 center;

        internal Vector3 WorldCenter => transform.TransformPoint(center);

        internal float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * MathF.Max(MathF.Abs(s.x), MathF.Max(MathF.Abs(s.y), MathF.Abs(s.z)));
            }
        }

        internal override Vector3 Closest(Vector3 p)
        {
            Vector3 offset = p - WorldCenter;
            return offset.magnitude <= WorldRadius ? p : WorldCenter + offset.normalized * WorldRadius;
        }

        internal override float Ray(Vector3 origin, Vector3 direction)
        {
            Vector3 m = origin - WorldCenter;
            float b = Vector3.Dot(m, direction), c = m.sqrMagnitude - WorldRadius * WorldRadius, disc = b * b - c;
            return c <= 0 || b > 0 || disc < 0 ? -1 : -b - MathF.Sqrt(disc);
        }
    }

    /// <summary>
    /// A box along the world axes, scaled with its object; its rotation is not followed.
    /// </summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        Vector3 Half
        {
            get
            {
                Vector3 s = Vector3.Scale(size, transform.lossyScale) / 2;
                return new Vector3(MathF.Abs(s.x), MathF.Abs(s.y), MathF.Abs(s.z));
            }
        }

        internal Vector3 Min => transform.TransformPoint(center) - Half;
        internal Vector3 Max => transform.TransformPoint(center) + Half;

        internal override Vector3 Closest(Vector3 p)
        {
            Vector3 min = Min, max = Max;
            return new Vector3(Math.Clamp(p.x, min.x, max.x), Math.Clamp(p.y, min.y, max.y), Math.Clamp(p.z, min.z, max.z));
        }

        internal override float Ray(Vector3 origin, Vector3 direction)
        {
            if (Closest(origin) == origin)
                return -1;
            float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
            float[] min = { Min.x, Min.y, Min.z }, max = { Max.x, Max.y, Max.z };
            float near = 0, far = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                if (MathF.Abs(d[i]) < 1e-8f)
                {
                    if (o[i] < min[i] || o[i] > max[i])
                        return -1;
                    continue;
                }
                float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                near = MathF.Max(near, MathF.Min(t1, t2));
                far = MathF.Min(far, MathF.Max(t1, t2));
            }
            return near <= far ? near : -1;
        }
    }

    public class Collision
    {
        internal Collision(Collider collider) => this.collider = collider;

        public Collider collider { get; }
        public GameObject gameObject => collider.gameObject;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        static HashSet<(Collider, Collider, bool)> touching = new HashSet<(Collider, Collider, bool)>();

        static Collider[] Colliders() =>
            Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToArray();

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) => Raycast(origin, direction, out _, maxDistance);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            hitInfo.distance = float.MaxValue;
            direction = direction.normalized;
            foreach (Collider c in Colliders())
            {
                float t = c.Ray(origin, direction);
                if (t >= 0 && t <= maxDistance && t < hitInfo.distance)
                    hitInfo = new RaycastHit { point = origin + direction * t, distance = t, collider = c };
            }
            return hitInfo.collider != null;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            Colliders().Where(c => (c.Closest(position) - position).magnitude <= radius).ToArray();

        /// <summary>
        /// Sweeps the capsule in steps of its radius and reports each collider that it meets once.
        /// </summary>
        public static RaycastHit[] CapsuleCastAll(Vector3 point1, Vector3 point2, float radius, Vector3 direction, float maxDistance)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            int along = Math.Max(1, (int)((point2 - point1).magnitude / radius)), sweep = Math.Max(1, (int)(maxDistance / radius));
            for (int j = 0; j <= sweep; j++)
                for (int i = 0; i <= along; i++)
                {
                    // Each collider is reported at the first step where a sample sphere touches
                    // it. Its distance is then a multiple of maxDistance / sweep, and its point is
                    // the surface point nearest that sample. Unity gives the exact sweep distance,
                    // and a zero point for a collider already overlapping at the start.
                    float distance = maxDistance * j / sweep;
                    Vector3 p = Vector3.Lerp(point1, point2, (float)i / along) + direction.normalized * distance;
                    foreach (Collider c in OverlapSphere(p, radius))
                        if (!hits.Any(h => h.collider == c))
                            hits.Add(new RaycastHit { point = c.Closest(p), distance = distance, collider = c });
                }
            return hits.ToArray();
        }

        internal static void Simulate(float dt)
        {
            foreach (Rigidbody body in Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).ToArray())
                body.Integrate(dt);

            // A pair is tested when one side has a body; a collision also needs one body that is not kinematic.
            Collider[] all = Colliders();
            Rigidbody[] bodies = all.Select(c => c.attachedRigidbody).ToArray();
            HashSet<(Collider, Collider, bool)> now = new HashSet<(Collider, Collider, bool)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider a = all[i], b = all[j];
                    Rigidbody bodyA = bodies[i], bodyB = bodies[j];
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (bodyA == bodyB || !trigger && !(bodyA && !bodyA.isKinematic || bodyB && !bodyB.isKinematic))
                        continue;
                    if (a.Overlaps(b))
                        now.Add((a, b, trigger));
                }

            HashSet<(Collider, Collider, bool)> before = touching;
            touching = now;
            // Only enter messages are sent for collisions. Unity also sends OnCollisionStay while
            // the bodies touch and OnCollisionExit when they part.
            foreach (var (a, b, trigger) in now)
                if (!before.Contains((a, b, trigger)))
                    Contact(a, b, trigger ? "OnTriggerEnter" : "OnCollisionEnter");
                else if (trigger)
                    Contact(a, b, "OnTriggerStay");
            // A collider that is gone, hidden or switched off sends no exit, as in Unity.
            foreach (var (a, b, trigger) in before)
                if (trigger && !now.Contains((a, b, trigger)) && all.Contains(a) && all.Contains(b))
                    Contact(a, b, "OnTriggerExit");
        }

        internal static void Clear() => touching.Clear();

        static void Contact(Collider a, Collider b, string message)
        {
            Deliver(a, b, message);
            Deliver(b, a, message);
        }

        // The message goes to the collider's object and to its body's object, when that is another one.
        static void Deliver(Collider self, Collider other, string message)
        {
            object argument = message == "OnCollisionEnter" ? new Collision(other) : other;
            List<GameObject> receivers = new List<GameObject> { self.gameObject };
            Rigidbody body = self.attachedRigidbody;
            if (body && body.gameObject != self.gameObject)
                receivers.Add(body.gameObject);
            foreach (GameObject receiver in receivers)
                receiver.SendMessage(message, argument);
        }
    }
}
