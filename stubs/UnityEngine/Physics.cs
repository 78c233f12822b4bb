// Stand-in for UnityEngine's physics: colliders as axis-aligned boxes (a BoxCollider's own size, others
// from their size fields), Raycast / RaycastAll / Linecast against them by layer mask, trigger enter/exit
// when boxes start or stop touching, and rigidbodies that keep and integrate their velocity.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
        public Vector3 extents => size * 0.5f;
        public Vector3 min => center - extents;
        public Vector3 max => center + extents;
        public bool Intersects(Bounds o) =>
            min.x <= o.max.x && max.x >= o.min.x && min.y <= o.max.y && max.y >= o.min.y && min.z <= o.max.z && max.z >= o.min.z;
        public Vector3 ClosestPoint(Vector3 p) =>
            new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        internal virtual Vector3 LocalSize => Vector3.one;
        internal virtual Vector3 LocalCenter => Vector3.zero;
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.localScale;
                for (Transform p = transform.parent; p != null; p = p.parent) s = new Vector3(s.x * p.localScale.x, s.y * p.localScale.y, s.z * p.localScale.z);
                Vector3 size = LocalSize;
                // Rotation is ignored, so a turned box keeps an unrotated box, whereas Unity's
                // bounds encloses the rotated collider.
                return new Bounds(transform.TransformPoint(LocalCenter), new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), Mathf.Abs(size.z * s.z)));
            }
        }
        public Rigidbody attachedRigidbody => GetComponent<Rigidbody>();
        public Vector3 ClosestPointOnBounds(Vector3 position) => bounds.ClosestPoint(position);
        internal bool Live => enabled && !destroyed && gameObject.activeInHierarchy;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override Vector3 LocalSize => size;
        internal override Vector3 LocalCenter => center;
    }

    public class CharacterController : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;
        internal override Vector3 LocalSize => new Vector3(2 * radius, height, 2 * radius);
        internal override Vector3 LocalCenter => center;
        /// <summary>
        /// Moves with no collision and returns nothing, unlike Unity, which stops at colliders and
        /// returns CollisionFlags.
        /// </summary>
        public void Move(Vector3 motion) => transform.position += motion;
        public bool SimpleMove(Vector3 speed)
        {
            // Adds no gravity and always reports true, whereas Unity applies gravity and returns
            // whether the controller is grounded.
            transform.position += new Vector3(speed.x, 0, speed.z) * Time.deltaTime;
            return true;
        }
    }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component, EngineLoop.ITicking
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1f;
        public bool useGravity = true;
        public bool isKinematic;

        public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);
        /// <summary>
        /// Acceleration adds the force unscaled, as VelocityChange does, whereas Unity multiplies
        /// it by the fixed time step.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode) =>
            velocity += mode == ForceMode.Force ? force * (Time.fixedDeltaTime / mass) : mode == ForceMode.Impulse ? force / mass : force;
        public void AddRelativeForce(Vector3 force) => AddForce(transform.TransformDirection(force));
        public void AddForceAtPosition(Vector3 force, Vector3 position) => AddForce(force);
        public void AddTorque(float x, float y, float z) => angularVelocity += new Vector3(x, y, z) * (Time.fixedDeltaTime / mass);
        public void AddRelativeTorque(float x, float y, float z) => AddRelativeTorque(new Vector3(x, y, z));
        public void AddRelativeTorque(Vector3 torque) => angularVelocity += transform.TransformDirection(torque) * (Time.fixedDeltaTime / mass);
        public void AddExplosionForce(float force, Vector3 position, float radius) => AddExplosionForce(force, position, radius, 0f);
        public void AddExplosionForce(float force, Vector3 position, float radius, float upwardsModifier)
        {
            Vector3 away = transform.position - position;
            float distance = away.magnitude;
            if (radius > 0 && distance > radius) return;
            float falloff = radius > 0 ? 1 - distance / radius : 1;
            // Applied as an impulse, while Unity's default mode for this call is ForceMode.Force.
            AddForce((away.normalized + Vector3.up * upwardsModifier).normalized * (force * falloff), ForceMode.Impulse);
        }

        void EngineLoop.ITicking.Tick(float dt)
        {
            if (isKinematic) return;
            if (useGravity) velocity += Physics.gravity * dt;
            // Only position integrates: angularVelocity never turns the transform and bodies pass
            // through colliders, unlike Unity.
            transform.position += velocity * dt;
        }
    }

    public class Joint : Component
    {
        public Rigidbody connectedBody;
    }

    public class CharacterJoint : Joint { }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform => collider ? collider.transform : null;
        public Rigidbody rigidbody => collider ? collider.attachedRigidbody : null;
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static void IgnoreCollision(Collider a, Collider b) => IgnoreCollision(a, b, true);
        public static void IgnoreCollision(Collider a, Collider b, bool ignore)
        {
            if (ignore) { ignored.Add((a, b)); ignored.Add((b, a)); }
            else { ignored.Remove((a, b)); ignored.Remove((b, a)); }
        }

        static IEnumerable<Collider> Colliders() =>
            Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>().Where(c => c.Live);

        public static RaycastHit[] RaycastAll(Ray ray) => RaycastAll(ray, float.PositiveInfinity, DefaultRaycastLayers);
        public static RaycastHit[] RaycastAll(Ray ray, float distance) => RaycastAll(ray, distance, DefaultRaycastLayers);
        public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask)
        {
            var hits = new List<RaycastHit>();
            // Trigger colliders are skipped, whereas Unity's raycasts hit triggers by default.
            foreach (Collider c in Colliders())
                if ((layerMask & (1 << c.gameObject.layer)) != 0 && !c.isTrigger && Intersect(ray, c.bounds, out float d, out Vector3 n) && d <= distance)
                    hits.Add(new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d), normal = n });
            // Sorted nearest first; Unity gives RaycastAll hits in no set order.
            return hits.OrderBy(h => h.distance).ToArray();
        }
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance, int layerMask) =>
            RaycastAll(new Ray(origin, direction), distance, layerMask);

        public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
        {
            RaycastHit[] hits = RaycastAll(ray, distance, layerMask);
            hit = hits.FirstOrDefault();
            return hits.Length > 0;
        }
        public static bool Raycast(Ray ray, out RaycastHit hit, float distance) => Raycast(ray, out hit, distance, DefaultRaycastLayers);
        public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray, out hit, float.PositiveInfinity, DefaultRaycastLayers);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask) =>
            Raycast(new Ray(origin, direction), out hit, distance, layerMask);

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hit, int layerMask) =>
            Raycast(new Ray(start, end - start), out hit, (end - start).magnitude, layerMask);
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hit) => Linecast(start, end, out hit, DefaultRaycastLayers);
        public static bool Linecast(Vector3 start, Vector3 end, int layerMask) => Linecast(start, end, out RaycastHit hit, layerMask);
        public static bool Linecast(Vector3 start, Vector3 end) => Linecast(start, end, DefaultRaycastLayers);

        /// <summary>Slab test of a ray against a box: the entry distance (0 from inside) and the face normal.</summary>
        static bool Intersect(Ray ray, Bounds b, out float distance, out Vector3 normal)
        {
            // A ray starting inside a box hits it at distance 0; Unity's raycasts skip colliders
            // containing the origin.
            float near = 0, far = float.PositiveInfinity;
            normal = -ray.direction;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] min = { b.min.x, b.min.y, b.min.z }, max = { b.max.x, b.max.y, b.max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(d[i]) < 1e-8f)
                {
                    if (o[i] < min[i] || o[i] > max[i]) { distance = 0; return false; }
                    continue;
                }
                float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                if (t1 > t2) (t1, t2) = (t2, t1);
                if (t1 > near)
                {
                    near = t1;
                    normal = Vector3.zero;
                    if (i == 0) normal.x = -Mathf.Sign(d[i]); else if (i == 1) normal.y = -Mathf.Sign(d[i]); else normal.z = -Mathf.Sign(d[i]);
                }
                far = Mathf.Min(far, t2);
                if (near > far) { distance = 0; return false; }
            }
            distance = near;
            return true;
        }

        /// <summary>Sends OnTriggerEnter / OnTriggerExit to both sides of each trigger pair that starts or stops touching.</summary>
        internal static void Step()
        {
            Collider[] all = Colliders().ToArray();
            var now = new HashSet<(Collider, Collider)>();
            // Pairs need no Rigidbody, though Unity sends trigger messages only when one side has
            // one.
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                    if ((all[i].isTrigger || all[j].isTrigger) && all[i].gameObject != all[j].gameObject
                        && !ignored.Contains((all[i], all[j])) && all[i].bounds.Intersects(all[j].bounds))
                        now.Add((all[i], all[j]));
            // No OnTriggerStay is sent for pairs that keep touching, unlike Unity.
            foreach (var pair in now.Except(touching).ToArray()) Send(pair, "OnTriggerEnter");
            // As in Unity, a collider destroyed while touching reports no exit.
            foreach (var pair in touching.Except(now).ToArray()) if (pair.Item1 && pair.Item2) Send(pair, "OnTriggerExit");
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Send((Collider a, Collider b) pair, string message)
        {
            if (pair.a) pair.a.gameObject.SendMessage(message, pair.b);
            if (pair.b) pair.b.gameObject.SendMessage(message, pair.a);
        }
    }
}
