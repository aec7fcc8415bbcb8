// Stand-in for UnityEngine.Physics2D: shape queries on live colliders and the physics step (velocity moves, trigger messages).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics2D
    {
        internal struct Shape
        {
            public float Cx, Cy, Ux, Uy, Hx, Hy, R;
            public bool IsCircle { get { return Hx == 0 && Hy == 0; } }

            // Point in box-local coordinates (along U and its normal).
            public void Local(float x, float y, out float lx, out float ly)
            {
                x -= Cx; y -= Cy;
                lx = x * Ux + y * Uy; ly = -x * Uy + y * Ux;
            }

            public float SqrDistance(float x, float y)
            {
                float lx, ly;
                Local(x, y, out lx, out ly);
                float dx = Math.Max(Math.Abs(lx) - Hx, 0), dy = Math.Max(Math.Abs(ly) - Hy, 0);
                return dx * dx + dy * dy;
            }

            // Half width of the shape projected on a unit axis (ax, ay).
            public float Project(float ax, float ay)
            {
                return R + Hx * Math.Abs(ax * Ux + ay * Uy) + Hy * Math.Abs(-ax * Uy + ay * Ux);
            }
        }

        private static readonly List<KeyValuePair<Collider2D, Collider2D>> contacts = new List<KeyValuePair<Collider2D, Collider2D>>();
        private static readonly HashSet<int> ignoredLayerPairs = new HashSet<int>();

        // The project's layer collision matrix: pairs of layers that never touch.
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            if (ignore) { ignoredLayerPairs.Add(layer1 * 32 + layer2); ignoredLayerPairs.Add(layer2 * 32 + layer1); }
            else { ignoredLayerPairs.Remove(layer1 * 32 + layer2); ignoredLayerPairs.Remove(layer2 * 32 + layer1); }
        }

        public static bool GetIgnoreLayerCollision(int layer1, int layer2) { return ignoredLayerPairs.Contains(layer1 * 32 + layer2); }

        private static bool Overlap(Shape a, Shape b)
        {
            if (a.IsCircle || b.IsCircle)
            {
                if (!a.IsCircle) { var t = a; a = b; b = t; }
                float r = a.R + b.R;
                return b.SqrDistance(a.Cx, a.Cy) <= r * r;
            }
            float dx = b.Cx - a.Cx, dy = b.Cy - a.Cy;
            foreach (var ax in new[] { new Vector2(a.Ux, a.Uy), new Vector2(-a.Uy, a.Ux), new Vector2(b.Ux, b.Uy), new Vector2(-b.Uy, b.Ux) })
                if (Math.Abs(dx * ax.x + dy * ax.y) > a.Project(ax.x, ax.y) + b.Project(ax.x, ax.y)) return false;
            return true;
        }

        // Fraction along a->b where the segment first touches the shape (0 when a is inside), or -1.
        private static float Cast(Shape s, Vector2 a, Vector2 b)
        {
            if (s.SqrDistance(a.x, a.y) <= s.R * s.R) return 0;
            float ax, ay, bx, by;
            s.Local(a.x, a.y, out ax, out ay);
            s.Local(b.x, b.y, out bx, out by);
            float dx = bx - ax, dy = by - ay;
            if (s.IsCircle)
            {
                float A = dx * dx + dy * dy, B = 2 * (ax * dx + ay * dy), C = ax * ax + ay * ay - s.R * s.R;
                float disc = B * B - 4 * A * C;
                if (A < 1e-12f || disc < 0) return -1;
                float t = (-B - (float)Math.Sqrt(disc)) / (2 * A);
                return t >= 0 && t <= 1 ? t : -1;
            }
            float tmin = 0, tmax = 1;
            if (!Slab(ax, dx, s.Hx + s.R, ref tmin, ref tmax) || !Slab(ay, dy, s.Hy + s.R, ref tmin, ref tmax)) return -1;
            return tmin;
        }

        private static bool Slab(float p, float d, float h, ref float tmin, ref float tmax)
        {
            if (Math.Abs(d) < 1e-9f) return Math.Abs(p) <= h;
            float t1 = (-h - p) / d, t2 = (h - p) / d;
            if (t1 > t2) { var t = t1; t1 = t2; t2 = t; }
            tmin = Math.Max(tmin, t1); tmax = Math.Min(tmax, t2);
            return tmin <= tmax;
        }

        private static List<Collider2D> Live(int layerMask)
        {
            return Object.FindObjectsOfType<Collider2D>()
                .Where(c => c.enabled && c.gameObject.activeInHierarchy && (layerMask & (1 << c.gameObject.layer)) != 0).ToList();
        }

        private static IEnumerable<Collider2D> Overlapping(Shape q, int layerMask)
        {
            return Live(layerMask).Where(c => Overlap(q, c.Shape()));
        }

        private static Shape Circle(Vector2 p, float r) { return new Shape { Cx = p.x, Cy = p.y, Ux = 1, R = r }; }

        private static Shape Area(Vector2 a, Vector2 b)
        {
            return new Shape { Cx = (a.x + b.x) / 2, Cy = (a.y + b.y) / 2, Ux = 1, Hx = Math.Abs(a.x - b.x) / 2, Hy = Math.Abs(a.y - b.y) / 2 };
        }

        private static int Fill<T>(IEnumerable<T> found, T[] results)
        {
            int n = 0;
            foreach (var c in found) { if (n >= results.Length) break; results[n++] = c; }
            return n;
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            return Overlapping(Circle(point, radius), layerMask).FirstOrDefault();
        }

        /// <summary>
        /// With no mask given, this searches every layer, Ignore Raycast included. Unity's default
        /// mask for this call leaves that layer out.
        /// </summary>
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = ~0)
        {
            return Overlapping(Circle(point, radius), layerMask).ToArray();
        }

        public static int OverlapCircleNonAlloc(Vector2 point, float radius, Collider2D[] results, int layerMask)
        {
            return Fill(Overlapping(Circle(point, radius), layerMask), results);
        }

        public static int OverlapAreaNonAlloc(Vector2 pointA, Vector2 pointB, Collider2D[] results, int layerMask)
        {
            return Fill(Overlapping(Area(pointA, pointB), layerMask), results);
        }

        // Hits ordered by distance from start; colliders holding the start are hit at the start.
        private static IEnumerable<RaycastHit2D> Hits(Vector2 start, Vector2 end, int layerMask)
        {
            var hits = new List<RaycastHit2D>();
            foreach (var c in Live(layerMask))
            {
                float t = Cast(c.Shape(), start, end);
                if (t >= 0) hits.Add(new RaycastHit2D { collider = c, fraction = t, point = start + (end - start) * t });
            }
            return hits.OrderBy(h => h.fraction);
        }

        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
        {
            return Hits(start, end, layerMask).FirstOrDefault();
        }

        public static int LinecastNonAlloc(Vector2 start, Vector2 end, RaycastHit2D[] results, int layerMask)
        {
            return Fill(Hits(start, end, layerMask), results);
        }

        // Called by the frame loop once per fixed step: moves bodies by velocity, then sends trigger messages.
        internal static void Step(float dt)
        {
            foreach (var body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                Vector2 v = body.velocity;
                if (v.x != 0 || v.y != 0) body.position = body.position + v * dt;
            }

            var live = Live(~0);
            var shapes = live.Select(c => c.Shape()).ToList();
            var now = new List<KeyValuePair<Collider2D, Collider2D>>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider2D a = live[i], b = live[j];
                    // Pairs in which neither collider is a trigger are dropped, so this stub never
                    // sends OnCollisionEnter2D, Stay or Exit and never pushes solid colliders
                    // apart, unlike Unity.
                    if (!a.isTrigger && !b.isTrigger) continue;
                    if (a.gameObject == b.gameObject) continue;
                    if (GetIgnoreLayerCollision(a.gameObject.layer, b.gameObject.layer)) continue;
                    // No Rigidbody2D is needed on either side here, so two colliders with none
                    // still get trigger messages. Unity sends trigger messages only when at least
                    // one of the two colliders has a Rigidbody2D.
                    var ra = a.attachedRigidbody;
                    if (ra != null && ra == b.attachedRigidbody) continue;
                    if (Overlap(shapes[i], shapes[j])) now.Add(new KeyValuePair<Collider2D, Collider2D>(a, b));
                }

            var old = contacts.ToList();
            contacts.Clear();
            contacts.AddRange(now);
            foreach (var p in old)
                if (!now.Any(q => Same(p, q)) && p.Key != null && p.Value != null)
                    Send(p, "OnTriggerExit2D");
            foreach (var p in now)
                Send(p, old.Any(q => Same(p, q)) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
        }

        private static bool Same(KeyValuePair<Collider2D, Collider2D> p, KeyValuePair<Collider2D, Collider2D> q)
        {
            return ((object)p.Key == q.Key && (object)p.Value == q.Value) || ((object)p.Key == q.Value && (object)p.Value == q.Key);
        }

        private static void Send(KeyValuePair<Collider2D, Collider2D> p, string message)
        {
            SendTo(p.Key, message, p.Value);
            SendTo(p.Value, message, p.Key);
        }

        // To the collider's object and, if elsewhere, its rigidbody's object (active ones only).
        private static void SendTo(Collider2D self, string message, Collider2D other)
        {
            if (self == null || !self.gameObject.activeInHierarchy) return;
            GameObject go = self.gameObject;
            var body = self.attachedRigidbody;
            go.SendMessageToAll(message, other);
            if (body != null && body.gameObject != go) body.gameObject.SendMessageToAll(message, other);
        }
    }
}
