// Stand-in for the Unity engine's physics: plain boxes. Colliders are world-space boxes around their
// transformed corners; rays, sphere overlaps, triggers, the character controller and rigidbodies
// moving by their velocity and coming to rest on static boxes. No bouncing or stacking. Queries
// (Raycast, OverlapSphere) skip triggers, as with the project setting "queries hit triggers" off.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    internal struct Box
    {
        public Vector3 min, max;
        public Box(Vector3 min, Vector3 max) { this.min = min; this.max = max; }
        public Vector3 center => (min + max) * 0.5f;
        public bool Overlaps(Box o) =>
            min.x <= o.max.x && max.x >= o.min.x && min.y <= o.max.y && max.y >= o.min.y && min.z <= o.max.z && max.z >= o.min.z;
        public bool OverlapsXZ(Box o) => min.x < o.max.x && max.x > o.min.x && min.z < o.max.z && max.z > o.min.z;
        public Box Union(Box o) => new Box(Vector3.Min(min, o.min), Vector3.Max(max, o.max));
        public Box Grow(float d) => new Box(min - Vector3.one * d, max + Vector3.one * d);
        public Vector3 Closest(Vector3 p) => Vector3.Max(min, Vector3.Min(max, p));

        internal static Box Around(Transform t, Vector3 center, Vector3 size)
        {
            Vector3 lo = Vector3.one * float.MaxValue, hi = Vector3.one * float.MinValue;
            for (int i = 0; i < 8; i++)
            {
                var corner = center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
                var w = t.TransformPoint(corner);
                lo = Vector3.Min(lo, w); hi = Vector3.Max(hi, w);
            }
            return new Box(lo, hi);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        internal virtual Box bounds => Box.Around(transform, Vector3.zero, Vector3.one);
        internal bool live => enabled && go.activeInHierarchy;

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                    if (t.gameObject.GetComponent<Rigidbody>() is Rigidbody r) return r;
                return null;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override Box bounds => Box.Around(transform, center, size);
    }

    public class CharacterController : Collider
    {
        public Vector3 center;
        public float height = 2;
        public float radius = 0.5f;
        public float stepOffset = 0.3f;
        public bool isGrounded { get; private set; }
        /// <summary>
        /// The shape is a box, radius * 2 wide and deep and height tall, where Unity's
        /// CharacterController is a capsule.
        /// </summary>
        internal override Box bounds => Box.Around(transform, center, new Vector3(radius * 2, height, radius * 2));

        /// <summary>Moves by motion; a fall stops on top of a solid box, stepping up ledges up to stepOffset. Each solid box touched
        /// gets OnControllerColliderHit sent to this object's behaviours.</summary>
        public void Move(Vector3 motion)
        {
            if (!live) return;
            // Horizontal motion goes through with no collision test, and upward motion in the else
            // branch does too, so the controller passes through walls and ceilings; Unity's Move
            // stops or slides against colliders.
            transform.position += new Vector3(motion.x, 0, motion.z);
            Box b = bounds;
            var solids = Physics.Solids(this).ToList();
            isGrounded = false;
            if (motion.y < 0)
            {
                float bottom = b.min.y, lowest = bottom + motion.y, floor = float.MinValue;
                foreach (var s in solids)
                {
                    Box o = s.bounds;
                    if (o.max.y <= bottom + stepOffset && o.max.y >= lowest && b.OverlapsXZ(o))
                        floor = Math.Max(floor, o.max.y);
                }
                isGrounded = floor > float.MinValue;
                transform.position += Vector3.up * (isGrounded ? floor - bottom : motion.y);
            }
            else transform.position += Vector3.up * motion.y;
            Box after = bounds.Grow(0.02f);
            foreach (var s in solids)
                if (s.live && live && after.Overlaps(s.bounds) && !Physics.Ignored(this, s))
                    Physics.SendTo(go, "OnControllerColliderHit", new ControllerColliderHit { collider = s });
        }
    }

    /// <summary>
    /// Only two modes; Unity's ForceMode also has Acceleration and VelocityChange.
    /// </summary>
    public enum ForceMode { Force, Impulse }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        public bool isKinematic;

        /// <summary>
        /// Mass plays no part: Force adds force times deltaTime and Impulse adds force straight to
        /// velocity, where Unity divides both by the body's mass.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) =>
            velocity += mode == ForceMode.Impulse ? force : force * Time.deltaTime;

        /// <summary>Pushes away from the point, weaker with distance, nothing past the radius; the
        /// upwards modifier lifts the push.</summary>
        public void AddExplosionForce(float force, Vector3 position, float radius, float upwardsModifier, ForceMode mode = ForceMode.Force)
        {
            Vector3 d = transform.position - position;
            float dist = d.magnitude;
            if (dist > radius) return;
            Vector3 dir = (d.normalized + Vector3.up * upwardsModifier).normalized;
            AddForce(dir * force * (1 - dist / Math.Max(radius, 1e-5f)), mode);
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        public Transform transform => collider?.transform;
    }

    public class Collision
    {
        public Collider collider;
        public Transform transform => (collider.attachedRigidbody?.transform) ?? collider.transform;
    }

    public class ControllerColliderHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        static readonly HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<Collider, Box> lastBounds = new Dictionary<Collider, Box>();

        internal static void Reset()
        {
            ignoredLayers.Clear();
            touching.Clear();
            lastBounds.Clear();
        }

        internal static void Forget(GameObject go)
        {
            foreach (var c in go.components.OfType<Collider>()) lastBounds.Remove(c);
        }

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            var key = (Math.Min(layer1, layer2), Math.Max(layer1, layer2));
            if (ignore) ignoredLayers.Add(key); else ignoredLayers.Remove(key);
        }

        internal static bool Ignored(Collider a, Collider b) =>
            ignoredLayers.Contains((Math.Min(a.go.layer, b.go.layer), Math.Max(a.go.layer, b.go.layer)));

        static List<Collider> Colliders() => Engine.objects.Where(g => g.activeInHierarchy)
            .SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();

        internal static IEnumerable<Collider> Solids(Collider except) =>
            Colliders().Where(c => !c.isTrigger && c != except && c.go != except.go);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) =>
            Raycast(ray.origin, ray.direction, out hitInfo, maxDistance);

        /// <summary>The nearest solid box the ray enters within maxDistance; a box holding the origin is not hit.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            Vector3 d = direction.normalized;
            float best = float.MaxValue;
            foreach (var c in Colliders().Where(c => !c.isTrigger))
            {
                Box b = c.bounds;
                float enter = float.MinValue, exit = float.MaxValue;
                bool miss = false;
                for (int axis = 0; axis < 3 && !miss; axis++)
                {
                    float o = axis == 0 ? origin.x : axis == 1 ? origin.y : origin.z;
                    float v = axis == 0 ? d.x : axis == 1 ? d.y : d.z;
                    float lo = axis == 0 ? b.min.x : axis == 1 ? b.min.y : b.min.z;
                    float hi = axis == 0 ? b.max.x : axis == 1 ? b.max.y : b.max.z;
                    if (Math.Abs(v) < 1e-9f) { miss = o < lo || o > hi; continue; }
                    float t1 = (lo - o) / v, t2 = (hi - o) / v;
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (miss || enter < 0 || enter > exit || enter > maxDistance || enter >= best) continue;
                best = enter;
                hitInfo = new RaycastHit { collider = c, distance = enter, point = origin + d * enter };
            }
            return hitInfo.collider != null;
        }

        /// <summary>
        /// The test uses each collider's world box, not its true shape as in Unity.
        /// </summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius) => Colliders()
            .Where(c => !c.isTrigger && Vector3.Distance(c.bounds.Closest(position), position) <= radius).ToArray();

        static bool Moves(Collider c) => c is CharacterController || c.attachedRigidbody != null;

        /// <summary>Moves the bodies, then sends trigger and collision messages for the pairs that
        /// started or stopped touching. A body's box is swept from where it was a step before.</summary>
        internal static void Simulate(float dt)
        {
            // Static solid boxes don't move while the bodies do: found once a step, when a body falls.
            List<(Collider collider, Box box)> statics = null;
            foreach (var r in Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
            {
                if (r.isKinematic) continue;
                // Gravity is a fixed 9.81 downwards; Unity uses the settable Physics.gravity.
                if (r.useGravity) r.velocity += Vector3.down * 9.81f * dt;
                var own = r.GetComponent<Collider>();
                Box from = own != null && own.live && !own.isTrigger ? own.bounds : default;
                r.transform.position += r.velocity * dt;
                if (own == null || !own.live || own.isTrigger || r.velocity.y >= 0) continue;
                // A falling body comes to rest on top of a static solid box.
                Box after = own.bounds;
                float top = float.MinValue;
                statics ??= Colliders().Where(c => !c.isTrigger && c.attachedRigidbody == null).Select(c => (c, c.bounds)).ToList();
                foreach (var (s, o) in statics)
                {
                    if (Ignored(own, s)) continue;
                    if (o.max.y <= from.min.y + 0.01f && o.max.y > after.min.y && after.OverlapsXZ(o))
                        top = Math.Max(top, o.max.y);
                }
                if (top == float.MinValue) continue;
                r.transform.position += Vector3.up * (top - after.min.y);
                r.velocity = new Vector3(r.velocity.x, 0, r.velocity.z);
            }
            var all = Colliders();
            var boxes = new Dictionary<Collider, Box>();
            foreach (var c in all)
            {
                Box b = c.bounds;
                if (Moves(c) && lastBounds.TryGetValue(c, out var last) && Vector3.Distance(last.center, b.center) < 10) b = b.Union(last);
                boxes[c] = b;
            }
            var now = new HashSet<(Collider, Collider)>();
            var moving = all.Where(Moves).ToList();
            foreach (var a in moving)
                foreach (var b in all)
                {
                    if (a == b || a.go == b.go || (Moves(b) && now.Contains((b, a)))) continue;
                    if (!a.isTrigger && !b.isTrigger && !IsDynamic(a) && !IsDynamic(b)) continue;
                    if (Ignored(a, b) || !boxes[a].Overlaps(boxes[b])) continue;
                    now.Add((a, b));
                }
            foreach (var c in moving) lastBounds[c] = c.bounds;
            var before = touching;
            touching = now;
            foreach (var (a, b) in now.Where(p => !before.Contains(p) && !before.Contains((p.Item2, p.Item1))).ToList())
            {
                if (!a.live || !b.live) continue;
                if (a.isTrigger || b.isTrigger)
                {
                    SendTo(a.go, "OnTriggerEnter", b);
                    SendTo(b.go, "OnTriggerEnter", a);
                }
                else
                {
                    SendTo(a.go, "OnCollisionEnter", new Collision { collider = b });
                    SendTo(b.go, "OnCollisionEnter", new Collision { collider = a });
                }
            }
            // Only pairs with a trigger get an exit message. Unity also sends OnCollisionExit when
            // solid contacts end, and sends OnCollisionStay and OnTriggerStay each step, which
            // this stub never does.
            foreach (var (a, b) in before.Where(p => !now.Contains(p) && !now.Contains((p.Item2, p.Item1))).ToList())
            {
                if (!a.live || !b.live || !(a.isTrigger || b.isTrigger)) continue;
                SendTo(a.go, "OnTriggerExit", b);
                SendTo(b.go, "OnTriggerExit", a);
            }
        }

        static bool IsDynamic(Collider c) => c.attachedRigidbody is Rigidbody r && !r.isKinematic;

        internal static void SendTo(GameObject go, string message, object arg)
        {
            if (!go.activeInHierarchy) return;
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
                if (b.enabled) b.Send(message, arg);
        }
    }
}
