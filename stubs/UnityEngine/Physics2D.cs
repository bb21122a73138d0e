// Stand-in for UnityEngine's 2D physics: Collider2D, BoxCollider2D, PolygonCollider2D, Rigidbody2D,
// PhysicsMaterial2D, ContactFilter2D, Collision2D, LayerMask and the Physics2D queries, plus the
// per-frame step that moves simulated bodies and sends the trigger and collision messages.
// Plain geometry: rotation is ignored; boxes are world boxes, polygons are tested edge by edge.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // A physics material asset; src only clears the reference.
    public class PhysicsMaterial2D : Object
    {
    }

    // A set of layers as a bit mask (bit N = layer N).
    public struct LayerMask
    {
        int mask;

        public int value
        {
            get { return mask; }
            set { mask = value; }
        }

        public static implicit operator int(LayerMask m)
        {
            return m.mask;
        }

        public static implicit operator LayerMask(int m)
        {
            LayerMask result = new LayerMask();
            result.mask = m;
            return result;
        }
    }

    // Filter for overlap queries. By default triggers are left out.
    public struct ContactFilter2D
    {
        public bool useTriggers;
    }

    // What a collider receives in OnCollisionEnter2D/Stay2D/Exit2D: the other collider and its object.
    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public Collider2D otherCollider { get; internal set; }
        public GameObject gameObject { get; internal set; }
    }

    // A 2D body. While simulated it moves by velocity each frame (no gravity); when not simulated
    // its colliders take no part in physics at all.
    public class Rigidbody2D : Component
    {
        public bool simulated { get; set; } = true;
        public Vector2 velocity { get; set; }
    }

    // Base collider. It has no shape of its own: a plain Collider2D overlaps nothing.
    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
        public PhysicsMaterial2D sharedMaterial { get; set; }

        // The body on this object or the nearest parent, if any.
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                Rigidbody2D rb = GetComponentInParent<Rigidbody2D>();
                return rb ? rb : null;
            }
        }

        // World axis-aligned box around the shape (zero size at the position when there is no shape).
        public Bounds bounds
        {
            get
            {
                Shape2D s = WorldShape();
                if (s == null)
                {
                    return new Bounds(transform.position, Vector3.zero);
                }
                return new Bounds(new Vector3((s.minX + s.maxX) * 0.5f, (s.minY + s.maxY) * 0.5f, transform.position.z),
                    new Vector3(s.maxX - s.minX, s.maxY - s.minY, 0f));
            }
        }

        // True when this collider takes part in physics and its shape holds the point.
        public bool OverlapPoint(Vector2 point)
        {
            return Physics2D.Participates(this) && Physics2D.Contains(WorldShape(), point);
        }

        // Fills the list (cleared first) with every collider overlapping this one; returns the count.
        public int OverlapCollider(ContactFilter2D contactFilter, List<Collider2D> results)
        {
            results.Clear();
            results.AddRange(Physics2D.Overlapping(this, contactFilter));
            return results.Count;
        }

        // Writes overlapping colliders into the array, up to its length; returns how many were written.
        public int OverlapCollider(ContactFilter2D contactFilter, Collider2D[] results)
        {
            List<Collider2D> hits = Physics2D.Overlapping(this, contactFilter);
            int count = Math.Min(hits.Count, results.Length);
            for (int i = 0; i < count; i++)
            {
                results[i] = hits[i];
            }
            return count;
        }

        // The shape in world space, or null when there is none.
        internal virtual Shape2D WorldShape()
        {
            return null;
        }

        // Local point to world: scaled by lossyScale, moved by the position (rotation ignored).
        internal Vector2 ToWorld(Vector2 local)
        {
            Vector3 p = transform.position;
            Vector3 s = transform.lossyScale;
            return new Vector2(p.x + local.x * s.x, p.y + local.y * s.y);
        }
    }

    // An axis-aligned box of size (default 1x1) around offset, scaled with the object.
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1f, 1f);

        internal override Shape2D WorldShape()
        {
            Vector2 c = ToWorld(offset);
            Vector3 s = transform.lossyScale;
            float hx = Math.Abs(size.x * s.x) * 0.5f;
            float hy = Math.Abs(size.y * s.y) * 0.5f;
            var corners = new Vector2[]
            {
                new Vector2(c.x - hx, c.y - hy), new Vector2(c.x + hx, c.y - hy),
                new Vector2(c.x + hx, c.y + hy), new Vector2(c.x - hx, c.y + hy),
            };
            return Shape2D.Make(true, new List<Vector2[]> { corners });
        }
    }

    // A collider made of closed paths of local points (even-odd fill). It starts with one empty
    // path, which overlaps nothing.
    public class PolygonCollider2D : Collider2D
    {
        // Replaced as a whole on every change, so a copied component never shares edits.
        Vector2[][] paths = new Vector2[][] { new Vector2[0] };

        public int pathCount
        {
            get { return paths.Length; }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException(nameof(value));
                }
                var resized = new Vector2[value][];
                for (int i = 0; i < value; i++)
                {
                    resized[i] = i < paths.Length ? paths[i] : new Vector2[0];
                }
                paths = resized;
            }
        }

        // Path 0.
        public Vector2[] points
        {
            get { return paths.Length > 0 ? (Vector2[])paths[0].Clone() : new Vector2[0]; }
            set
            {
                if (paths.Length == 0)
                {
                    pathCount = 1;
                }
                SetPath(0, value);
            }
        }

        public Vector2[] GetPath(int index)
        {
            CheckIndex(index);
            return (Vector2[])paths[index].Clone();
        }

        public void SetPath(int index, Vector2[] points)
        {
            CheckIndex(index);
            var copy = (Vector2[][])paths.Clone();
            copy[index] = points == null ? new Vector2[0] : (Vector2[])points.Clone();
            paths = copy;
        }

        void CheckIndex(int index)
        {
            if (index < 0 || index >= paths.Length)
            {
                throw new ArgumentOutOfRangeException(nameof(index), "Path index " + index + " is out of range (pathCount " + paths.Length + ").");
            }
        }

        internal override Shape2D WorldShape()
        {
            var world = new List<Vector2[]>();
            foreach (Vector2[] path in paths)
            {
                // A path needs three points to hold any area.
                if (path.Length < 3)
                {
                    continue;
                }
                var w = new Vector2[path.Length];
                for (int i = 0; i < path.Length; i++)
                {
                    w[i] = ToWorld(new Vector2(path[i].x + offset.x, path[i].y + offset.y));
                }
                world.Add(w);
            }
            return world.Count == 0 ? null : Shape2D.Make(false, world);
        }
    }

    // A collider's shape in world space: closed paths and their bounding box.
    internal class Shape2D
    {
        internal bool isBox;
        internal List<Vector2[]> paths;
        internal float minX, minY, maxX, maxY;

        internal static Shape2D Make(bool isBox, List<Vector2[]> paths)
        {
            var s = new Shape2D { isBox = isBox, paths = paths };
            s.minX = s.minY = float.PositiveInfinity;
            s.maxX = s.maxY = float.NegativeInfinity;
            foreach (Vector2[] path in paths)
            {
                foreach (Vector2 p in path)
                {
                    s.minX = Math.Min(s.minX, p.x);
                    s.minY = Math.Min(s.minY, p.y);
                    s.maxX = Math.Max(s.maxX, p.x);
                    s.maxY = Math.Max(s.maxY, p.y);
                }
            }
            return s;
        }
    }

    public static class Physics2D
    {
        // A contact between two colliders, a listed first; trigger tells which messages it sends.
        class Contact
        {
            internal Collider2D a, b;
            internal GameObject goA, goB;
            internal bool trigger;
        }

        // A collider taking part in this frame's step.
        class Entry
        {
            internal Collider2D col;
            internal Rigidbody2D body;
            internal GameObject go;
            internal Shape2D shape;
        }

        // The contacts found by the last step, in the order they were found.
        static List<Contact> contacts = new List<Contact>();

        // The first collider (in creation order) on a layer in the mask whose shape holds the point.
        public static Collider2D OverlapPoint(Vector2 point, int layerMask = -1)
        {
            foreach (Collider2D c in All<Collider2D>())
            {
                if (Participates(c) && (layerMask & (1 << c.gameObject.layer)) != 0 && Contains(c.WorldShape(), point))
                {
                    return c;
                }
            }
            return null;
        }

        // Fills the list (cleared first) with every collider overlapping the given one; returns the count.
        public static int OverlapCollider(Collider2D collider, ContactFilter2D contactFilter, List<Collider2D> results)
        {
            return collider.OverlapCollider(contactFilter, results);
        }

        // Once per frame before Update: move simulated bodies, then send the trigger and collision
        // messages for overlaps that began, lasted or ended.
        internal static void Step()
        {
            float dt = Time.deltaTime;
            foreach (Rigidbody2D rb in All<Rigidbody2D>())
            {
                if (rb && rb.simulated && rb.gameObject.activeInHierarchy)
                {
                    Vector2 v = rb.velocity;
                    Vector3 p = rb.transform.position;
                    rb.transform.position = new Vector3(p.x + v.x * dt, p.y + v.y * dt, p.z);
                }
            }

            // Colliders that take part, with their shapes as they are after the move.
            var entries = new List<Entry>();
            foreach (Collider2D c in All<Collider2D>())
            {
                if (Participates(c))
                {
                    entries.Add(new Entry { col = c, body = c.attachedRigidbody, go = c.gameObject, shape = c.WorldShape() });
                }
            }

            // Pairs need a body on at least one side; colliders of the same body never meet.
            var current = new List<Contact>();
            for (int i = 0; i < entries.Count; i++)
            {
                for (int j = i + 1; j < entries.Count; j++)
                {
                    Entry ea = entries[i], eb = entries[j];
                    if (ea.body == null && eb.body == null)
                    {
                        continue;
                    }
                    if (ea.body != null && ReferenceEquals(ea.body, eb.body))
                    {
                        continue;
                    }
                    if (!Overlaps(ea.shape, eb.shape))
                    {
                        continue;
                    }
                    current.Add(new Contact
                    {
                        a = ea.col, b = eb.col, goA = ea.go, goB = eb.go,
                        trigger = ea.col.isTrigger || eb.col.isTrigger,
                    });
                }
            }

            List<Contact> previous = contacts;
            contacts = current;
            foreach (Contact c in current)
            {
                bool lasting = Find(previous, c) != null;
                SendBoth(c, lasting ? (c.trigger ? "OnTriggerStay2D" : "OnCollisionStay2D")
                    : (c.trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D"));
            }
            foreach (Contact c in previous)
            {
                if (Find(current, c) == null)
                {
                    SendBoth(c, c.trigger ? "OnTriggerExit2D" : "OnCollisionExit2D");
                }
            }
        }

        // Forgets every contact.
        internal static void ResetState()
        {
            contacts = new List<Contact>();
        }

        // Enabled, on an active object, and not on a body whose simulation is off.
        internal static bool Participates(Collider2D c)
        {
            if (c == null || !c.isActiveAndEnabled)
            {
                return false;
            }
            Rigidbody2D rb = c.attachedRigidbody;
            return rb == null || rb.simulated;
        }

        // Colliders overlapping the given one, in creation order, as the filter allows.
        internal static List<Collider2D> Overlapping(Collider2D self, ContactFilter2D filter)
        {
            var hits = new List<Collider2D>();
            if (!Participates(self))
            {
                return hits;
            }
            Shape2D shape = self.WorldShape();
            foreach (Collider2D other in All<Collider2D>())
            {
                if (ReferenceEquals(other, self) || !Participates(other))
                {
                    continue;
                }
                if (other.isTrigger && !filter.useTriggers)
                {
                    continue;
                }
                if (Overlaps(shape, other.WorldShape()))
                {
                    hits.Add(other);
                }
            }
            return hits;
        }

        // Boxes overlap by their bounds; with a polygon the bounds must meet and then a vertex of
        // one must lie inside the other or two edges must cross.
        internal static bool Overlaps(Shape2D a, Shape2D b)
        {
            if (a == null || b == null)
            {
                return false;
            }
            if (a.minX > b.maxX || b.minX > a.maxX || a.minY > b.maxY || b.minY > a.maxY)
            {
                return false;
            }
            if (a.isBox && b.isBox)
            {
                return true;
            }
            if (AnyVertexInside(a, b) || AnyVertexInside(b, a))
            {
                return true;
            }
            foreach (Vector2[] pa in a.paths)
            {
                for (int i = 0; i < pa.Length; i++)
                {
                    Vector2 a0 = pa[i], a1 = pa[(i + 1) % pa.Length];
                    foreach (Vector2[] pb in b.paths)
                    {
                        for (int j = 0; j < pb.Length; j++)
                        {
                            if (SegmentsCross(a0, a1, pb[j], pb[(j + 1) % pb.Length]))
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        // Boxes hold their edges; polygons use the even-odd rule over all their paths.
        internal static bool Contains(Shape2D s, Vector2 p)
        {
            if (s == null || p.x < s.minX || p.x > s.maxX || p.y < s.minY || p.y > s.maxY)
            {
                return false;
            }
            if (s.isBox)
            {
                return true;
            }
            bool inside = false;
            foreach (Vector2[] path in s.paths)
            {
                for (int i = 0, j = path.Length - 1; i < path.Length; j = i++)
                {
                    Vector2 vi = path[i], vj = path[j];
                    if ((vi.y > p.y) != (vj.y > p.y)
                        && p.x < (vj.x - vi.x) * (p.y - vi.y) / (vj.y - vi.y) + vi.x)
                    {
                        inside = !inside;
                    }
                }
            }
            return inside;
        }

        static bool AnyVertexInside(Shape2D from, Shape2D into)
        {
            foreach (Vector2[] path in from.paths)
            {
                foreach (Vector2 v in path)
                {
                    if (Contains(into, v))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        // True when segments p1-p2 and q1-q2 touch or cross.
        static bool SegmentsCross(Vector2 p1, Vector2 p2, Vector2 q1, Vector2 q2)
        {
            float d1 = Cross(q1, q2, p1), d2 = Cross(q1, q2, p2);
            float d3 = Cross(p1, p2, q1), d4 = Cross(p1, p2, q2);
            if (((d1 > 0 && d2 < 0) || (d1 < 0 && d2 > 0)) && ((d3 > 0 && d4 < 0) || (d3 < 0 && d4 > 0)))
            {
                return true;
            }
            return (d1 == 0 && OnSegment(q1, q2, p1)) || (d2 == 0 && OnSegment(q1, q2, p2))
                || (d3 == 0 && OnSegment(p1, p2, q1)) || (d4 == 0 && OnSegment(p1, p2, q2));
        }

        static float Cross(Vector2 o, Vector2 a, Vector2 b)
        {
            return (a.x - o.x) * (b.y - o.y) - (a.y - o.y) * (b.x - o.x);
        }

        // For a point known to be on the line through a and b: is it between them?
        static bool OnSegment(Vector2 a, Vector2 b, Vector2 p)
        {
            return p.x >= Math.Min(a.x, b.x) && p.x <= Math.Max(a.x, b.x)
                && p.y >= Math.Min(a.y, b.y) && p.y <= Math.Max(a.y, b.y);
        }

        static Contact Find(List<Contact> list, Contact c)
        {
            foreach (Contact other in list)
            {
                if (ReferenceEquals(other.a, c.a) && ReferenceEquals(other.b, c.b) && other.trigger == c.trigger)
                {
                    return other;
                }
            }
            return null;
        }

        // Each side hears about the other; destroyed or inactive objects hear nothing.
        static void SendBoth(Contact c, string method)
        {
            if (c.trigger)
            {
                Send(c.goA, method, c.b);
                Send(c.goB, method, c.a);
            }
            else
            {
                Send(c.goA, method, new Collision2D { collider = c.b, otherCollider = c.a, gameObject = c.goB });
                Send(c.goB, method, new Collision2D { collider = c.a, otherCollider = c.b, gameObject = c.goA });
            }
        }

        static void Send(GameObject go, string method, object arg)
        {
            if (go != null && go.activeInHierarchy)
            {
                go.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
            }
        }

        // Every live component of type T in the engine's objects, in creation order.
        static List<T> All<T>() where T : Component
        {
            var all = new List<T>();
            foreach (GameObject go in Engine.Objects())
            {
                if (go)
                {
                    foreach (T c in go.GetComponents<T>())
                    {
                        if (c)
                        {
                            all.Add(c);
                        }
                    }
                }
            }
            return all;
        }
    }
}
