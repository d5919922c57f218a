// Stand-in for Unity's physics, kept plain: every collider is the axis-aligned box of its turned shape.
// Written from what the game's scripts call. Not Unity's code nor its physics engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, VelocityChange }

    public class Collider : Component
    {
        public bool isTrigger;
        /// <summary>
        /// Looks only on this object, unlike Unity, which also finds a Rigidbody on a parent.
        /// </summary>
        public Rigidbody attachedRigidbody => GetComponent<Rigidbody>();
        internal virtual Vector3 HalfSize => Vector3.zero;

        internal bool Live => !m_Destroyed && gameObject.activeInHierarchy;

        /// <summary>The axis-aligned box around the turned shape.</summary>
        internal (Vector3 min, Vector3 max) Box
        {
            get
            {
                Quaternion r = transform.rotation;
                Vector3 h = HalfSize, a = r * new Vector3(h.x, 0, 0), b = r * new Vector3(0, h.y, 0), c = r * new Vector3(0, 0, h.z);
                Vector3 e = new Vector3(Math.Abs(a.x) + Math.Abs(b.x) + Math.Abs(c.x),
                    Math.Abs(a.y) + Math.Abs(b.y) + Math.Abs(c.y), Math.Abs(a.z) + Math.Abs(b.z) + Math.Abs(c.z));
                return (transform.position - e, transform.position + e);
            }
        }

        internal Vector3 ClosestPoint(Vector3 p)
        {
            var (min, max) = Box;
            return new Vector3(Math.Clamp(p.x, min.x, max.x), Math.Clamp(p.y, min.y, max.y), Math.Clamp(p.z, min.z, max.z));
        }

        internal bool Overlaps(Collider o, float margin)
        {
            var (a0, a1) = Box;
            var (b0, b1) = o.Box;
            for (int i = 0; i < 3; i++)
                if (a1[i] + margin <= b0[i] || b1[i] + margin <= a0[i]) return false;
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 HalfSize => size / 2;
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f;
        public float height = 2f;
        /// <summary>
        /// When height is below twice the radius, the box is shorter than the radius on Y, unlike
        /// Unity, which then treats the capsule as a sphere of that radius.
        /// </summary>
        internal override Vector3 HalfSize => new Vector3(radius, height / 2, radius);
    }

    /// <summary>
    /// The mesh is ignored: HalfSize stays zero, so the collider is a single point at the object's
    /// position, unlike Unity, which collides with the mesh shape.
    /// </summary>
    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
    }

    public class Mesh : Object { }

    public class ConstantForce : Behaviour
    {
        public Vector3 force;
    }

    public class Rigidbody : Component
    {
        public float mass = 1f;
        public float drag;
        public bool useGravity = true;
        public bool isKinematic;
        public Vector3 velocity;
        Vector3 m_Force, m_VelocityChange;

        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
        public void MoveRotation(Quaternion rot) => transform.rotation = rot;

        /// <summary>A force in the body's own axes, applied at the next physics step.</summary>
        public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            Vector3 f = rotation * force;
            if (mode == ForceMode.Force) m_Force += f;
            else m_VelocityChange += f;
        }

        internal override void ResetState()
        {
            base.ResetState();
            m_Force = m_VelocityChange = Vector3.zero;
        }

        internal void Integrate(float dt)
        {
            ConstantForce cf = GetComponent<ConstantForce>();
            Vector3 f = m_Force + (useGravity ? Physics.gravity * mass : Vector3.zero) + (cf != null && cf.enabled ? cf.force : Vector3.zero);
            velocity = (velocity + f / mass * dt + m_VelocityChange) * Math.Max(0, 1 - drag * dt);
            m_Force = m_VelocityChange = Vector3.zero;
            transform.position += velocity * dt;
        }
    }

    public struct ContactPoint
    {
        public Vector3 point;
        public Vector3 normal;
    }

    public class Collision
    {
        public Collider collider;
        public ContactPoint[] contacts;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public int contactCount => contacts.Length;
        public int GetContacts(ContactPoint[] into)
        {
            int n = Math.Min(into.Length, contacts.Length);
            Array.Copy(contacts, into, n);
            return n;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Collider collider;
        /// <summary>
        /// Gives the collider's transform even when the hit object has a Rigidbody, unlike Unity,
        /// which gives the Rigidbody's transform first.
        /// </summary>
        public Transform transform => collider?.transform;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        public const int DefaultRaycastLayers = ~(1 << 2);
        internal static readonly HashSet<(Collider, Collider)> s_Pairs = new HashSet<(Collider, Collider)>();

        static Collider[] Live() => EngineLoop.All<Collider>().Where(c => c.Live).ToArray();

        /// <summary>
        /// Moves each body by its velocity, pushes it out of the solid colliders it entered, then sends
        /// OnCollisionEnter/Stay and OnTriggerEnter for the pairs that touch.
        /// </summary>
        internal static void Step(float dt)
        {
            Collider[] all = Live();
            Rigidbody[] bodies = all.Select(c => c.attachedRigidbody).Where(b => b != null).Distinct().ToArray();
            foreach (Rigidbody b in bodies.Where(b => !b.isKinematic))
            {
                b.Integrate(dt);
                foreach (Collider mine in b.gameObject.GetComponents<Collider>().Where(c => c.Live && !c.isTrigger))
                    foreach (Collider other in all.Where(o => !o.isTrigger && o.gameObject != b.gameObject))
                        PushOut(b, mine, other);
            }

            var now = new HashSet<(Collider, Collider)>();
            var events = new List<Action>();
            foreach (Rigidbody b in bodies)
                foreach (Collider mine in b.gameObject.GetComponents<Collider>().Where(c => c.Live))
                    foreach (Collider other in all.Where(o => o.gameObject != b.gameObject))
                    {
                        bool trigger = mine.isTrigger || other.isTrigger;
                        if ((!trigger && b.isKinematic) || now.Contains((other, mine)) || !mine.Overlaps(other, trigger ? 0 : 0.01f)) continue;
                        now.Add((mine, other));
                        bool first = !s_Pairs.Contains((mine, other)) && !s_Pairs.Contains((other, mine));
                        if (trigger)
                        {
                            if (first) events.Add(() => { Message(other, "OnTriggerEnter", mine); Message(mine, "OnTriggerEnter", other); });
                        }
                        else
                        {
                            ContactPoint[] contacts = Contacts(mine, other);
                            var back = contacts.Select(c => new ContactPoint { point = c.point, normal = -c.normal }).ToArray();
                            string message = first ? "OnCollisionEnter" : "OnCollisionStay";
                            events.Add(() =>
                            {
                                Message(mine, message, new Collision { collider = other, contacts = back });
                                Message(other, message, new Collision { collider = mine, contacts = contacts });
                            });
                        }
                    }
            // A pair that stopped touching drops out here with no message, unlike Unity, which
            // sends OnCollisionExit or OnTriggerExit; OnTriggerStay is never sent either.
            s_Pairs.Clear();
            s_Pairs.UnionWith(now);
            foreach (Action e in events) e();
        }

        static void Message(Collider to, string message, object arg)
        {
            if (!to.Live) return;
            foreach (MonoBehaviour m in to.gameObject.GetComponents<MonoBehaviour>())
                if (m.enabled) EngineLoop.Call(m, message, arg);
        }

        static void PushOut(Rigidbody b, Collider mine, Collider other)
        {
            if (!mine.Overlaps(other, 0)) return;
            var (a0, a1) = mine.Box;
            var (b0, b1) = other.Box;
            int axis = 0;
            float best = float.MaxValue, sign = 1;
            for (int i = 0; i < 3; i++)
            {
                float up = b1[i] - a0[i], down = a1[i] - b0[i];
                if (up < best) { best = up; axis = i; sign = 1; }
                if (down < best) { best = down; axis = i; sign = -1; }
            }
            Vector3 n = Vector3.zero;
            n[axis] = sign;
            b.transform.position += n * best;
            float into = Vector3.Dot(b.velocity, n);
            if (into < 0) b.velocity -= n * into;
        }

        /// <summary>
        /// A capsule touches at the two ends of its axis segment, each taken to the nearest point of the
        /// other box; other shapes at the point of the other box nearest their centre.
        /// </summary>
        static ContactPoint[] Contacts(Collider mine, Collider other)
        {
            Vector3 c = mine.transform.position;
            Vector3[] ends = new[] { c };
            if (mine is CapsuleCollider cap)
            {
                Vector3 half = mine.transform.up * (cap.height / 2 - cap.radius);
                ends = new[] { c + half, c - half };
            }
            return ends.Select(e =>
            {
                Vector3 p = other.ClosestPoint(e);
                return new ContactPoint { point = p, normal = (e - p).normalized };
            }).ToArray();
        }

        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hit = default;
            float best = maxDistance;
            foreach (Collider c in Live())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                var (min, max) = c.Box;
                float tin = 0, tout = float.PositiveInfinity;
                Vector3 entry = Vector3.zero;
                bool inside = true;
                for (int i = 0; i < 3 && tin <= tout; i++)
                {
                    float o = ray.origin[i], d = ray.direction[i];
                    if (o < min[i] || o > max[i]) inside = false;
                    if (Math.Abs(d) < 1e-9f) { if (o < min[i] || o > max[i]) tout = -1; continue; }
                    float t0 = (min[i] - o) / d, t1 = (max[i] - o) / d;
                    if (t0 > t1) (t0, t1) = (t1, t0);
                    if (t0 > tin) { tin = t0; entry = Vector3.zero; entry[i] = d > 0 ? -1 : 1; }
                    tout = Math.Min(tout, t1);
                }
                // A box that holds the start is left out, as Unity does.
                if (inside || tin > tout || tin > best) continue;
                best = tin;
                hit = new RaycastHit { point = ray.origin + ray.direction * tin, normal = entry, distance = tin, collider = c };
            }
            return hit.collider != null;
        }

        public static bool Linecast(Vector3 start, Vector3 end, int layerMask = DefaultRaycastLayers) =>
            Linecast(start, end, out _, layerMask);

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hit, int layerMask = DefaultRaycastLayers) =>
            Raycast(new Ray(start, end - start), out hit, (end - start).magnitude, layerMask);
    }
}
