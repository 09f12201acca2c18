// Stand-in for Unity's 2D colliders: shapes kept as world boxes/circles from their transform, for Physics2D's queries and contact messages.
using System;

namespace UnityEngine
{
    // A collider's world shape: an axis-aligned box, or a circle (with its box).
    internal struct Shape2D
    {
        public bool round;
        public float x0, y0, x1, y1, cx, cy, r;

        public static Shape2D Circle(float cx, float cy, float r) =>
            new Shape2D { round = true, cx = cx, cy = cy, r = r, x0 = cx - r, y0 = cy - r, x1 = cx + r, y1 = cy + r };

        // Touching counts as overlapping.
        public bool Overlaps(Shape2D o)
        {
            if (x0 > o.x1 || o.x0 > x1 || y0 > o.y1 || o.y0 > y1) return false;
            if (round && o.round) { float dx = cx - o.cx, dy = cy - o.cy; return dx * dx + dy * dy <= (r + o.r) * (r + o.r); }
            if (round) return CircleTouchesBox(this, o);
            return !o.round || CircleTouchesBox(o, this);
        }

        static bool CircleTouchesBox(Shape2D c, Shape2D b)
        {
            float dx = c.cx - Math.Clamp(c.cx, b.x0, b.x1), dy = c.cy - Math.Clamp(c.cy, b.y0, b.y1);
            return dx * dx + dy * dy <= c.r * c.r;
        }

        // Ray (unit direction) against the shape: a ray starting inside hits at distance 0 with the normal against the ray.
        public bool Ray(float ox, float oy, float dx, float dy, out float t, out float nx, out float ny)
        {
            t = 0f; nx = -dx; ny = -dy;
            if (round)
            {
                float mx = ox - cx, my = oy - cy, b = mx * dx + my * dy, c = mx * mx + my * my - r * r;
                if (c <= 0f) return true;
                if (b > 0f || b * b - c < 0f) return false;
                t = -b - MathF.Sqrt(b * b - c);
                nx = (ox + dx * t - cx) / r; ny = (oy + dy * t - cy) / r;
                return true;
            }
            if (ox >= x0 && ox <= x1 && oy >= y0 && oy <= y1) return true;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            if (!Slab(ox, dx, x0, x1, ref tmin, ref tmax, out bool xEnter)) return false;
            if (!Slab(oy, dy, y0, y1, ref tmin, ref tmax, out bool yEnter)) return false;
            if (tmin > tmax || tmin < 0f) return false;
            t = tmin;
            if (yEnter) { nx = 0f; ny = dy > 0f ? -1f : 1f; } else { nx = dx > 0f ? -1f : 1f; ny = 0f; }
            return true;
        }

        static bool Slab(float o, float d, float lo, float hi, ref float tmin, ref float tmax, out bool entered)
        {
            entered = false;
            if (d == 0f) return o >= lo && o <= hi;
            float t1 = (lo - o) / d, t2 = (hi - o) / d;
            if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
            if (t1 > tmin) { tmin = t1; entered = true; }
            if (t2 < tmax) tmax = t2;
            return true;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        [NonSerialized] int id;
        static int lastId;
        internal int Id => id != 0 ? id : (id = ++lastId);

        internal Rigidbody2D Body => GetComponentInParent<Rigidbody2D>();

        public Bounds bounds
        {
            get
            {
                float z = transform.position.z;
                if (!TryShape(out Shape2D s)) return new Bounds(new Vector3(0f, 0f, z), new Vector3(0f, 0f, 0f));
                return new Bounds(new Vector3((s.x0 + s.x1) / 2f, (s.y0 + s.y1) / 2f, z), new Vector3(s.x1 - s.x0, s.y1 - s.y0, 0f));
            }
        }

        internal virtual bool TryShape(out Shape2D s) { s = default; return false; }

        // World box around the given local points (offset added), through the transform's position, rotation and scale.
        internal bool Hull(Vector2[] local, out Shape2D s)
        {
            s = new Shape2D { x0 = float.PositiveInfinity, y0 = float.PositiveInfinity, x1 = float.NegativeInfinity, y1 = float.NegativeInfinity };
            if (local == null || local.Length == 0) return false;
            foreach (Vector2 p in local)
            {
                Vector3 w = transform.TransformPoint(new Vector3(p.x + offset.x, p.y + offset.y, 0f));
                s.x0 = Math.Min(s.x0, w.x); s.y0 = Math.Min(s.y0, w.y); s.x1 = Math.Max(s.x1, w.x); s.y1 = Math.Max(s.y1, w.y);
            }
            return true;
        }

        internal bool BoxHull(Vector2 size, out Shape2D s)
        {
            float hx = size.x / 2f, hy = size.y / 2f;
            return Hull(new[] { new Vector2(-hx, -hy), new Vector2(hx, -hy), new Vector2(hx, hy), new Vector2(-hx, hy) }, out s);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
        /// <summary>
        /// Queries and contacts use the axis-aligned world box around the four transformed corners,
        /// so a rotated box acts as that larger box, unlike Unity, where a BoxCollider2D turns with
        /// its transform; for example, a 1 by 1 box turned 45 degrees covers about 1.41 by 1.41
        /// here.
        /// </summary>
        internal override bool TryShape(out Shape2D s) => BoxHull(size, out s);
    }

    // Treated as its bounding box.
    public class CapsuleCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(0.5f, 1f);
        internal override bool TryShape(out Shape2D s) => BoxHull(size, out s);
    }

    // Treated as the bounding box of its points.
    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points = new Vector2[0];
        internal override bool TryShape(out Shape2D s) => Hull(points, out s);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override bool TryShape(out Shape2D s)
        {
            Vector3 c = transform.TransformPoint(new Vector3(offset.x, offset.y, 0f));
            Vector3 ex = transform.TransformPoint(new Vector3(offset.x + 1f, offset.y, 0f));
            Vector3 ey = transform.TransformPoint(new Vector3(offset.x, offset.y + 1f, 0f));
            float sx = MathF.Sqrt((ex.x - c.x) * (ex.x - c.x) + (ex.y - c.y) * (ex.y - c.y));
            float sy = MathF.Sqrt((ey.x - c.x) * (ey.x - c.x) + (ey.y - c.y) * (ey.y - c.y));
            s = Shape2D.Circle(c.x, c.y, radius * Math.Max(sx, sy));
            return true;
        }
    }
}
