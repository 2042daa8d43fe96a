// Stand-in for UnityEngine's 2D physics: Physics2D (casts, overlaps, gravity, the fixed-step Simulate with trigger enter/exit),
// Collider2D, BoxCollider2D, CircleCollider2D, Rigidbody2D, RigidbodyType2D and RaycastHit2D. Shapes are boxes and circles in world space.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1, Static = 2 }

    public abstract class Collider2D : Behaviour
    {
        internal static readonly List<Collider2D> all = new List<Collider2D>();

        public bool isTrigger;
        public Vector2 offset;

        protected Collider2D() { all.Add(this); }

        // The Rigidbody2D on this object or on a parent, as in Unity.
        public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }

        internal abstract Shape2D GetShape();

        // World centre of the offset, absolute world scale and rotation about z.
        internal void Place(out Vector2 center, out Vector2 scale, out float angle)
        {
            center = transform.TransformPoint(new Vector3(offset.x, offset.y, 0f));
            Vector3 s = transform.lossyScale;
            scale = new Vector2(Mathf.Abs(s.x), Mathf.Abs(s.y));
            angle = transform.rotation.eulerAngles.z;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        internal override Shape2D GetShape()
        {
            Place(out Vector2 c, out Vector2 s, out float a);
            return Shape2D.Box(c, new Vector2(size.x * s.x / 2f, size.y * s.y / 2f), a);
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override Shape2D GetShape()
        {
            Place(out Vector2 c, out Vector2 s, out float a);
            return Shape2D.Circle(c, radius * Mathf.Max(s.x, s.y));
        }
    }

    public class Rigidbody2D : Component
    {
        internal static readonly List<Rigidbody2D> all = new List<Rigidbody2D>();

        public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
        public float gravityScale = 1f;
        public float mass = 1f;
        public Vector2 velocity;
        private Vector2 force;

        public Rigidbody2D() { all.Add(this); }

        // Degrees about z, kept on the transform.
        public float rotation
        {
            get { return transform.rotation.eulerAngles.z; }
            set { Vector3 e = transform.rotation.eulerAngles; transform.rotation = Quaternion.Euler(e.x, e.y, value); }
        }

        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        // Force mode: applied over the next simulation step.
        public void AddForce(Vector2 f) { force += f; }

        /// <summary>
        /// Only moves the transform by velocity. There is no collision response, drag or angular
        /// motion, so this does less than Unity's solver.
        /// </summary>
        internal void Integrate(float dt)
        {
            if (bodyType == RigidbodyType2D.Static) { velocity = Vector2.zero; force = Vector2.zero; return; }
            if (bodyType == RigidbodyType2D.Dynamic)
                velocity += (Physics2D.gravity * gravityScale + force / mass) * dt;
            force = Vector2.zero;
            if (velocity.x != 0f || velocity.y != 0f)
                transform.position += new Vector3(velocity.x * dt, velocity.y * dt, 0f);
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public Vector2 normal { get; internal set; }
        public Vector2 centroid { get; internal set; }
        public float distance { get; internal set; }
        public float fraction { get; internal set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = ~0;
        public static Vector2 gravity = new Vector2(0f, -9.81f);

        private static readonly HashSet<(Collider2D, Collider2D)> triggerPairs = new HashSet<(Collider2D, Collider2D)>();

        // ---- queries ----
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            var hits = new RaycastHit2D[1];
            return Cast(CastKind.Ray, origin, 0f, Vector2.zero, 0f, direction, distance, layerMask, hits) > 0 ? hits[0] : default(RaycastHit2D);
        }

        public static int CircleCastNonAlloc(Vector2 origin, float radius, Vector2 direction, RaycastHit2D[] results, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            return Cast(CastKind.Circle, origin, radius, Vector2.zero, 0f, direction, distance, layerMask, results);
        }

        public static int BoxCastNonAlloc(Vector2 origin, Vector2 size, float angle, Vector2 direction, RaycastHit2D[] results, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            return Cast(CastKind.Box, origin, 0f, size, angle, direction, distance, layerMask, results);
        }

        public static Collider2D[] OverlapPointAll(Vector2 point, int layerMask = DefaultRaycastLayers)
        {
            var found = new List<Collider2D>();
            foreach (Collider2D c in LiveColliders(layerMask))
                if (c.GetShape().Contains(point)) found.Add(c);
            return found.ToArray();
        }

        private enum CastKind { Ray, Circle, Box }

        private static int Cast(CastKind kind, Vector2 origin, float radius, Vector2 size, float angle, Vector2 direction, float distance, int layerMask, RaycastHit2D[] results)
        {
            Vector2 dir = direction.magnitude > 1e-6f ? direction.normalized : Vector2.zero;
            if (dir == Vector2.zero) distance = 0f;
            if (distance < 0f) distance = 0f;
            Shape2D cast = kind == CastKind.Box ? Shape2D.Box(origin, new Vector2(Mathf.Abs(size.x) / 2f, Mathf.Abs(size.y) / 2f), angle)
                                                : Shape2D.Circle(origin, radius);
            var hits = new List<RaycastHit2D>();
            foreach (Collider2D c in LiveColliders(layerMask))
            {
                Shape2D target = c.GetShape();
                float t = kind == CastKind.Ray ? target.RayEnter(origin, dir, distance)
                        : kind == CastKind.Circle ? Shape2D.CircleSweep(cast, dir, distance, target)
                        : Shape2D.BoxSweep(cast, dir, distance, target);
                if (t < 0f) continue;
                Vector2 at = origin + dir * t;
                Vector2 point = kind == CastKind.Ray ? at : target.ClosestPoint(at);
                Vector2 n = at - point;
                hits.Add(new RaycastHit2D
                {
                    collider = c, point = point, centroid = at, distance = t,
                    normal = n.magnitude > 1e-6f ? n.normalized : -dir,
                    fraction = distance > 0f && !float.IsInfinity(distance) ? t / distance : 0f
                });
            }
            // Stable order by distance (registration order breaks ties).
            var ordered = new List<RaycastHit2D>(hits.Count);
            foreach (RaycastHit2D h in hits)
            {
                int i = ordered.Count;
                while (i > 0 && ordered[i - 1].distance > h.distance) i--;
                ordered.Insert(i, h);
            }
            int count = Math.Min(ordered.Count, results.Length);
            for (int i = 0; i < count; i++) results[i] = ordered[i];
            return count;
        }

        private static bool InMask(Collider2D c, int layerMask)
        {
            return (layerMask & (1 << c.gameObject.layer)) != 0;
        }

        // Colliders that take part: not destroyed, enabled and active in the hierarchy (which means inside a loaded
        // scene, so prefab templates held by Resources never count).
        private static List<Collider2D> LiveColliders(int layerMask = AllLayers)
        {
            Collider2D.all.RemoveAll(c => c == null);
            var live = new List<Collider2D>();
            foreach (Collider2D c in Collider2D.all)
                if (InMask(c, layerMask) && IsLive(c)) live.Add(c);
            return live;
        }

        private static bool IsLive(Component c)
        {
            return c != null && (!(c is Behaviour b) || b.enabled) && c.gameObject.activeInHierarchy;
        }

        // ---- simulation (called by the engine's fixed phase) ----
        public static void Simulate(float step)
        {
            Rigidbody2D.all.RemoveAll(r => r == null);
            foreach (Rigidbody2D body in Rigidbody2D.all.ToArray())
                if (IsLive(body)) body.Integrate(step);

            List<Collider2D> live = LiveColliders();
            var shapes = new Shape2D[live.Count];
            var bodies = new Rigidbody2D[live.Count];
            for (int i = 0; i < live.Count; i++) { shapes[i] = live[i].GetShape(); bodies[i] = live[i].attachedRigidbody; }

            var now = new HashSet<(Collider2D, Collider2D)>();
            var entered = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider2D a = live[i], b = live[j];
                    // Only pairs with a trigger are checked. Unlike in Unity, two solid colliders
                    // never push each other apart or get OnCollisionEnter2D, so bodies pass
                    // through one another.
                    if (!a.isTrigger && !b.isTrigger) continue;
                    if (!Moves(bodies[i]) && !Moves(bodies[j])) continue;
                    if (bodies[i] != null && bodies[i] == bodies[j]) continue;
                    if (!Shape2D.Overlap(shapes[i], shapes[j])) continue;
                    var pair = (a, b);
                    now.Add(pair);
                    if (!triggerPairs.Contains(pair) && !triggerPairs.Contains((b, a))) entered.Add(pair);
                }
            var exited = new List<(Collider2D, Collider2D)>();
            foreach (var pair in triggerPairs)
                if (!now.Contains(pair) && !now.Contains((pair.Item2, pair.Item1))) exited.Add(pair);
            triggerPairs.Clear();
            foreach (var pair in now) triggerPairs.Add(pair);

            // Only enter and exit are sent. Unity also sends OnTriggerStay2D to each overlapping
            // pair every step, and this stub never does.
            foreach (var pair in exited) { Notify(pair.Item1, pair.Item2, "OnTriggerExit2D"); Notify(pair.Item2, pair.Item1, "OnTriggerExit2D"); }
            foreach (var pair in entered) { Notify(pair.Item1, pair.Item2, "OnTriggerEnter2D"); Notify(pair.Item2, pair.Item1, "OnTriggerEnter2D"); }
        }

        private static bool Moves(Rigidbody2D body) { return body != null && body.bodyType != RigidbodyType2D.Static; }

        // Sent to the collider's object and, if different, to its Rigidbody2D's object; skipped for objects gone or inactive.
        private static void Notify(Collider2D self, Collider2D other, string message)
        {
            if (self == null || !self.gameObject.activeInHierarchy) return;
            GameObject go = self.gameObject;
            Rigidbody2D body = self.attachedRigidbody;
            go.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
            if (body != null && body.gameObject != go && body.gameObject.activeInHierarchy)
                body.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
        }
    }

    // A world-space circle or oriented box, with the overlap and sweep tests the queries need.
    internal struct Shape2D
    {
        public bool isCircle;
        public Vector2 c;
        public float r;
        public Vector2 h;
        public float cos, sin;

        public static Shape2D Circle(Vector2 c, float r) { return new Shape2D { isCircle = true, c = c, r = r, cos = 1f }; }
        public static Shape2D Box(Vector2 c, Vector2 h, float angleDeg)
        {
            float a = angleDeg * Mathf.Deg2Rad;
            return new Shape2D { c = c, h = h, cos = Mathf.Cos(a), sin = Mathf.Sin(a) };
        }

        private Vector2 AxisX { get { return new Vector2(cos, sin); } }
        private Vector2 AxisY { get { return new Vector2(-sin, cos); } }
        private Vector2 ToLocal(Vector2 p) { Vector2 d = p - c; return new Vector2(d.x * cos + d.y * sin, -d.x * sin + d.y * cos); }
        private Vector2 ToWorld(Vector2 l) { return c + AxisX * l.x + AxisY * l.y; }

        public bool Contains(Vector2 p)
        {
            if (isCircle) return (p - c).sqrMagnitude <= r * r;
            Vector2 l = ToLocal(p);
            return Mathf.Abs(l.x) <= h.x && Mathf.Abs(l.y) <= h.y;
        }

        public Vector2 ClosestPoint(Vector2 p)
        {
            if (isCircle) { Vector2 d = p - c; float m = d.magnitude; return m <= r || m < 1e-6f ? p : c + d / m * r; }
            Vector2 l = ToLocal(p);
            return ToWorld(new Vector2(Mathf.Clamp(l.x, -h.x, h.x), Mathf.Clamp(l.y, -h.y, h.y)));
        }

        // Distance along dir (unit) at which a ray from o enters the shape: 0 if o is inside, -1 if missed within maxDist.
        public float RayEnter(Vector2 o, Vector2 dir, float maxDist)
        {
            if (Contains(o)) return 0f;
            if (dir == Vector2.zero) return -1f;
            float t;
            if (isCircle)
            {
                Vector2 m = o - c;
                float b = Vector2.Dot(m, dir), q = m.sqrMagnitude - r * r;
                float disc = b * b - q;
                if (b > 0f || disc < 0f) return -1f;
                t = -b - Mathf.Sqrt(disc);
            }
            else
            {
                Vector2 lo = ToLocal(o);
                Vector2 ld = new Vector2(dir.x * cos + dir.y * sin, -dir.x * sin + dir.y * cos);
                float tmin = 0f, tmax = float.PositiveInfinity;
                if (!Slab(lo.x, ld.x, h.x, ref tmin, ref tmax) || !Slab(lo.y, ld.y, h.y, ref tmin, ref tmax)) return -1f;
                t = tmin;
            }
            return t <= maxDist ? Mathf.Max(0f, t) : -1f;
        }

        private static bool Slab(float o, float d, float ext, ref float tmin, ref float tmax)
        {
            if (Mathf.Abs(d) < 1e-9f) return o >= -ext && o <= ext;
            float t1 = (-ext - o) / d, t2 = (ext - o) / d;
            if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
            tmin = Mathf.Max(tmin, t1); tmax = Mathf.Min(tmax, t2);
            return tmin <= tmax;
        }

        // Entry distance of a ray into this box grown by radius rr (rounded corners); this must be a box.
        private float RoundedRayEnter(float rr, Vector2 o, Vector2 dir, float maxDist)
        {
            float best = -1f;
            Shape2D[] parts =
            {
                new Shape2D { c = c, h = new Vector2(h.x + rr, h.y), cos = cos, sin = sin },
                new Shape2D { c = c, h = new Vector2(h.x, h.y + rr), cos = cos, sin = sin },
                Circle(ToWorld(new Vector2(h.x, h.y)), rr), Circle(ToWorld(new Vector2(-h.x, h.y)), rr),
                Circle(ToWorld(new Vector2(h.x, -h.y)), rr), Circle(ToWorld(new Vector2(-h.x, -h.y)), rr)
            };
            foreach (Shape2D p in parts)
            {
                float t = p.RayEnter(o, dir, maxDist);
                if (t >= 0f && (best < 0f || t < best)) best = t;
            }
            return best;
        }

        public static float CircleSweep(Shape2D circle, Vector2 dir, float dist, Shape2D target)
        {
            if (target.isCircle) return Circle(target.c, target.r + circle.r).RayEnter(circle.c, dir, dist);
            return target.RoundedRayEnter(circle.r, circle.c, dir, dist);
        }

        public static float BoxSweep(Shape2D box, Vector2 dir, float dist, Shape2D target)
        {
            // Moving the box along dir onto a circle = the circle's centre moving along -dir onto the rounded box.
            if (target.isCircle) return box.RoundedRayEnter(target.r, target.c, -dir, dist);
            float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
            foreach (Vector2 n in new[] { box.AxisX, box.AxisY, target.AxisX, target.AxisY })
            {
                float ca = Vector2.Dot(box.c, n), ea = box.Extent(n);
                float cb = Vector2.Dot(target.c, n), eb = target.Extent(n);
                float a0 = ca - ea, a1 = ca + ea, b0 = cb - eb, b1 = cb + eb;
                float vn = Vector2.Dot(dir, n);
                if (Mathf.Abs(vn) < 1e-9f) { if (a1 < b0 || a0 > b1) return -1f; continue; }
                float t1 = (b0 - a1) / vn, t2 = (b1 - a0) / vn;
                if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                enter = Mathf.Max(enter, t1); exit = Mathf.Min(exit, t2);
                if (enter > exit) return -1f;
            }
            if (exit < 0f || enter > dist) return -1f;
            return Mathf.Max(0f, enter);
        }

        private float Extent(Vector2 n)
        {
            return Mathf.Abs(h.x * Vector2.Dot(AxisX, n)) + Mathf.Abs(h.y * Vector2.Dot(AxisY, n));
        }

        public static bool Overlap(Shape2D a, Shape2D b)
        {
            if (a.isCircle && b.isCircle) return (a.c - b.c).sqrMagnitude <= (a.r + b.r) * (a.r + b.r);
            if (a.isCircle) return Overlap(b, a);
            if (b.isCircle) return (a.ClosestPoint(b.c) - b.c).sqrMagnitude <= b.r * b.r;
            return BoxSweep(a, Vector2.zero, 0f, b) >= 0f;
        }
    }
}
