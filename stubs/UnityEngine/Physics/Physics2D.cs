// Stand-in for Unity's Physics2D: gravity, queries over the scene's colliders, and the fixed step (moves bodies, sends contact messages; no solver).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2); // all but Ignore Raycast
        public static Vector2 gravity = new Vector2(0f, -9.81f);

        sealed class Pair { public Collider2D a, b; public bool trigger; }
        // Pairs in contact after the last step, keyed by the two collider ids, in the order they were found.
        static Dictionary<long, Pair> pairs = new Dictionary<long, Pair>();

        static Physics2D()
        {
            Engine.OnReset += () => { gravity = new Vector2(0f, -9.81f); pairs = new Dictionary<long, Pair>(); };
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            float len = MathF.Sqrt(direction.x * direction.x + direction.y * direction.y);
            RaycastHit2D best = default;
            if (len == 0f) return best;
            float dx = direction.x / len, dy = direction.y / len, bestT = float.PositiveInfinity;
            foreach (var (c, s) in World(layerMask))
            {
                if (s.Ray(origin.x, origin.y, dx, dy, out float t, out float nx, out float ny) && t <= distance && t < bestT)
                {
                    bestT = t;
                    best = new RaycastHit2D { collider = c, distance = t, point = new Vector2(origin.x + dx * t, origin.y + dy * t), normal = new Vector2(nx, ny) };
                }
            }
            return best;
        }

        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = DefaultRaycastLayers)
        {
            Vector2 d = new Vector2(end.x - start.x, end.y - start.y);
            return Raycast(start, d, MathF.Sqrt(d.x * d.x + d.y * d.y), layerMask);
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
        {
            Shape2D q = Shape2D.Circle(point.x, point.y, radius);
            return World(layerMask).Where(e => e.s.Overlaps(q)).Select(e => e.c).ToArray();
        }

        public static Collider2D[] OverlapPointAll(Vector2 point, int layerMask = DefaultRaycastLayers) => OverlapCircleAll(point, 0f, layerMask);

        // Colliders taking part in physics: enabled, on an active object, not on a body with simulated off, with a shape; in creation order.
        static List<(Collider2D c, Shape2D s)> World(int layerMask = ~0)
        {
            var list = new List<(Collider2D, Shape2D)>();
            foreach (Collider2D c in Engine.Live<Collider2D>())
            {
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Rigidbody2D body = c.Body;
                if (body != null && !body.simulated) continue;
                if (c.TryShape(out Shape2D s)) list.Add((c, s));
            }
            return list;
        }

        // Called by the engine after FixedUpdate each fixed step.
        internal static void Step(float dt)
        {
            foreach (Rigidbody2D b in Engine.Live<Rigidbody2D>().ToList())
                if (b.simulated) b.Integrate(dt, gravity);

            var joined = new List<(Rigidbody2D, Rigidbody2D)>();
            foreach (Joint2D j in Engine.Live<Joint2D>())
                if (j.enabled && j.connectedBody != null) joined.Add((j.GetComponent<Rigidbody2D>(), j.connectedBody));

            var world = World();
            var bodies = world.Select(e => e.c.Body).ToList();
            var now = new Dictionary<long, Pair>();
            for (int i = 0; i < world.Count; i++)
                for (int k = i + 1; k < world.Count; k++)
                {
                    Rigidbody2D ba = bodies[i], bb = bodies[k];
                    if (ba == null && bb == null) continue;                 // two static colliders
                    if (ba != null && ReferenceEquals(ba, bb)) continue;    // same body
                    if (joined.Any(j => (ReferenceEquals(j.Item1, ba) && ReferenceEquals(j.Item2, bb)) || (ReferenceEquals(j.Item1, bb) && ReferenceEquals(j.Item2, ba)))) continue;
                    if (!world[i].s.Overlaps(world[k].s)) continue;
                    Collider2D a = world[i].c, b = world[k].c;
                    now[Key(a, b)] = new Pair { a = a, b = b, trigger = a.isTrigger || b.isTrigger };
                }

            var before = pairs;
            pairs = now;
            // Ended pairs first (or pairs whose kind changed), then Enter for new pairs and Stay for lasting ones.
            foreach (var kv in before)
                if (!now.TryGetValue(kv.Key, out Pair p) || p.trigger != kv.Value.trigger) Send(kv.Value, "Exit");
            foreach (var kv in now)
                Send(kv.Value, before.TryGetValue(kv.Key, out Pair p) && p.trigger == kv.Value.trigger ? "Stay" : "Enter");
        }

        // Called by the engine as an object is destroyed in play (not with its scene), before its components go: its
        // colliders' contacts end with Exit to both sides, as Unity's callbacks on disable send them.
        internal static void Detach(GameObject go)
        {
            var ended = pairs.Where(kv => ReferenceEquals(kv.Value.a.gameObject, go) || ReferenceEquals(kv.Value.b.gameObject, go)).ToList();
            pairs = pairs.Where(kv => !ended.Contains(kv)).ToDictionary(kv => kv.Key, kv => kv.Value);
            foreach (var kv in ended) Send(kv.Value, "Exit");
        }

        static long Key(Collider2D a, Collider2D b)
        {
            int x = a.Id, y = b.Id;
            return x < y ? ((long)x << 32) | (uint)y : ((long)y << 32) | (uint)x;
        }

        static void Send(Pair p, string phase)
        {
            SendSide(p.a, p.b, p.trigger, phase);
            SendSide(p.b, p.a, p.trigger, phase);
        }

        // To the collider's object and, when different, to its body's object; inactive or destroyed receivers get nothing.
        static void SendSide(Collider2D self, Collider2D other, bool trigger, string phase)
        {
            if (self == null) return;
            GameObject go = self.gameObject;
            Rigidbody2D body = self.Body;
            object arg = trigger ? (object)other : new Collision2D(other, self, other == null ? null : other.Body);
            string method = (trigger ? "OnTrigger" : "OnCollision") + phase + "2D";
            if (go != null && go.activeInHierarchy) go.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
            if (body != null && !ReferenceEquals(body.gameObject, go) && body.gameObject.activeInHierarchy)
                body.gameObject.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
        }
    }
}
