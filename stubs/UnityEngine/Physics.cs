// Stand-in for the engine's physics (UnityEngine Rigidbody, colliders, Physics): plain rigid bodies
// with one scalar inertia, colliders tested as boxes aligned with the world axes, ray and line
// casts, and trigger and collision messages. A body does not sink into a fixed collider, but
// bodies do not push each other apart.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public bool useGravity = true;
        Vector3 linear, angular;
        bool sleeping;

        public Vector3 centerOfMass { get; set; }
        public Vector3 velocity { get => linear; set { linear = value; if (value != Vector3.zero) sleeping = false; } }
        public Vector3 angularVelocity { get => angular; set { angular = value; if (value != Vector3.zero) sleeping = false; } }
        Vector3 worldCenterOfMass => transform.TransformPoint(centerOfMass);

        public void Sleep()
        {
            sleeping = true;
            linear = angular = Vector3.zero;
        }

        public bool IsSleeping() => sleeping;

        static Vector3 Change(Vector3 amount, float mass, ForceMode mode) => mode switch
        {
            ForceMode.Force => amount / mass * Time.deltaTime,
            ForceMode.Acceleration => amount * Time.deltaTime,
            ForceMode.Impulse => amount / mass,
            _ => amount,
        };

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            sleeping = false;
            linear += Change(force, mass, mode);
        }

        // The inertia is one number, the mass times a square metre.
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            sleeping = false;
            angular += Change(torque, mass, mode);
        }

        public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force) => AddTorque(transform.TransformDirection(torque), mode);

        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
        {
            AddForce(force, mode);
            AddTorque(Vector3.Cross(position - worldCenterOfMass, force), mode);
        }

        public Vector3 GetPointVelocity(Vector3 point) => linear + Vector3.Cross(angular, point - worldCenterOfMass);

        internal void Integrate(float dt)
        {
            if (sleeping) return;
            if (useGravity) linear += Physics.gravity * dt;
            angular *= 1 - 0.05f * dt;
            Vector3 center = worldCenterOfMass + linear * dt;
            transform.position += linear * dt;
            float speed = angular.magnitude;
            if (speed < 1e-6f) return;
            Quaternion turn = Quaternion.AngleAxis(speed * dt * Mathf.Rad2Deg, angular);
            transform.position = center + turn * (transform.position - center);
            transform.rotation = turn * transform.rotation;
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
        internal virtual (Vector3 min, Vector3 max) Bounds() => (transform.position, transform.position);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        internal override (Vector3, Vector3) Bounds()
        {
            Vector3 c = transform.TransformPoint(center);
            return (c - size / 2, c + size / 2);
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal override (Vector3, Vector3) Bounds()
        {
            Vector3 c = transform.TransformPoint(center), r = new Vector3(radius, radius, radius);
            return (c - r, c + r);
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Transform transform => collider.transform;
    }

    public class Collision
    {
        /// <summary>
        /// This carries only the other collider. Unity's Collision also gives contact points and
        /// the relative velocity.
        /// </summary>
        public Collider collider;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Reset()
        {
            gravity = new Vector3(0, -9.81f, 0);
            ignored.Clear();
            touching.Clear();
        }

        public static void IgnoreCollision(Collider a, Collider b)
        {
            ignored.Add((a, b));
            ignored.Add((b, a));
        }

        static IEnumerable<Collider> Colliders() =>
            Engine.objects.Where(g => g.activeSelf && !g.destroyed).SelectMany(g => g.components).OfType<Collider>().Where(c => !c.destroyed);

        static Rigidbody BodyOf(Collider c)
        {
            for (Transform t = c.transform; t != null; t = t.parent)
                if (t.rigidbody) return t.rigidbody;
            return null;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask)
        {
            hit = default;
            Vector3 dir = direction.normalized;
            float best = distance;
            foreach (var c in Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                var (min, max) = c.Bounds();
                float near = 0, far = best;
                bool miss = false;
                for (int axis = 0; axis < 3 && !miss; axis++)
                {
                    float o = axis == 0 ? origin.x : axis == 1 ? origin.y : origin.z;
                    float d = axis == 0 ? dir.x : axis == 1 ? dir.y : dir.z;
                    float lo = axis == 0 ? min.x : axis == 1 ? min.y : min.z;
                    float hi = axis == 0 ? max.x : axis == 1 ? max.y : max.z;
                    if (Math.Abs(d) < 1e-8f)
                    {
                        miss = o < lo || o > hi;
                        continue;
                    }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                    miss = near > far;
                }
                // A ray that starts inside a collider does not hit it.
                bool inside = origin.x > min.x && origin.x < max.x && origin.y > min.y && origin.y < max.y && origin.z > min.z && origin.z < max.z;
                if (miss || inside || near > best) continue;
                best = near;
                hit = new RaycastHit { point = origin + dir * near, distance = near, collider = c };
            }
            return hit.collider != null;
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hit, int layerMask) =>
            Raycast(start, end - start, out hit, (end - start).magnitude, layerMask);

        static bool Overlap((Vector3 min, Vector3 max) a, (Vector3 min, Vector3 max) b)
        {
            var (amin, amax) = a;
            var (bmin, bmax) = b;
            return amin.x <= bmax.x && amax.x >= bmin.x && amin.y <= bmax.y && amax.y >= bmin.y && amin.z <= bmax.z && amax.z >= bmin.z;
        }

        internal static void Step(float dt)
        {
            var colliders = Colliders().ToArray();
            var bodies = colliders.ToDictionary(c => c, BodyOf);
            foreach (var body in Engine.objects.Where(g => g.activeSelf && !g.destroyed).Select(g => g.rigidbody).Where(b => b).ToArray())
                body.Integrate(dt);

            var fixedOnes = colliders.Where(c => !c.isTrigger && bodies[c] == null).ToArray();
            foreach (Collider a in colliders.Where(c => !c.isTrigger && bodies[c]))
                foreach (Collider b in fixedOnes)
                    if (!ignored.Contains((a, b)) && Overlap(a.Bounds(), b.Bounds())) StandOn(bodies[a], a, b);

            var bounds = colliders.ToDictionary(c => c, c => c.Bounds());

            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody ra = bodies[a], rb = bodies[b];
                    if ((ra == null && rb == null) || ra == rb || ignored.Contains((a, b))) continue;
                    if (Overlap(bounds[a], bounds[b])) now.Add((a, b));
                }
            foreach (var pair in now) Notify(pair, bodies, touching.Contains(pair) ? "Stay" : "Enter");
            foreach (var pair in touching.Where(p => !now.Contains(p)).ToArray())
                if (pair.Item1 && pair.Item2) Notify(pair, bodies, "Exit");
            touching = now;
        }

        // A body does not sink into a fixed collider: it goes back out the shortest way, and
        // stops moving into it.
        static void StandOn(Rigidbody body, Collider mine, Collider fixedOne)
        {
            var (amin, amax) = mine.Bounds();
            var (bmin, bmax) = fixedOne.Bounds();
            var pushes = new[]
            {
                new Vector3(bmax.x - amin.x, 0, 0), new Vector3(bmin.x - amax.x, 0, 0),
                new Vector3(0, bmax.y - amin.y, 0), new Vector3(0, bmin.y - amax.y, 0),
                new Vector3(0, 0, bmax.z - amin.z), new Vector3(0, 0, bmin.z - amax.z),
            };
            Vector3 push = pushes.OrderBy(p => p.magnitude).First();
            body.transform.position += push;
            Vector3 normal = push.normalized, v = body.velocity;
            float into = Vector3.Dot(v, normal);
            if (into < 0) v -= normal * into;
            // rubbing on it slows the body and its turning
            body.velocity = v * 0.95f;
            body.angularVelocity *= 0.8f;
        }

        // Each side's body object and collider object hear of the other side's collider.
        static void Notify((Collider a, Collider b) pair, Dictionary<Collider, Rigidbody> bodies, string phase)
        {
            bool trigger = pair.a.isTrigger || pair.b.isTrigger;
            // Triggers send only OnTriggerEnter. Unity also sends OnTriggerStay while colliders
            // overlap and OnTriggerExit when they part.
            if (trigger && phase != "Enter") return;
            string message = trigger ? "OnTriggerEnter" : "OnCollision" + phase;
            foreach (var (self, other) in new[] { (pair.a, pair.b), (pair.b, pair.a) })
            {
                object argument = trigger ? other : new Collision { collider = other };
                bodies.TryGetValue(self, out Rigidbody body);
                var targets = new List<GameObject> { self.gameObject };
                if (body && body.gameObject != self.gameObject) targets.Insert(0, body.gameObject);
                // Only enabled behaviours hear these messages. Unity sends collision and trigger
                // messages to disabled behaviours as well.
                foreach (var g in targets)
                    foreach (var b in g.components.OfType<MonoBehaviour>().Where(b => b.enabled).ToArray())
                        Engine.Send(b, message, argument);
            }
        }
    }
}
