// Stand-in for the Unity engine (UnityEngine): 2D colliders, rigidbody and contacts (simple shapes,
// OnCollisionEnter2D / OnTriggerEnter2D on new overlaps). Not Unity's code; written for this project.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Has no members and simulates nothing, unlike Unity's: here it only tells which colliders
    /// share a body and where their messages also go.
    /// </summary>
    public class Rigidbody2D : Component
    {
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.m_Parent)
                {
                    var rb = t.m_GameObject.GetComponent<Rigidbody2D>();
                    if (rb != null)
                    {
                        return rb;
                    }
                }
                return null;
            }
        }

        // Local box (centre, size) this collider covers before scaling; circles override LocalRadius.
        internal virtual Vector2 LocalCenter => Vector2.zero;
        internal virtual Vector2 LocalSize => Vector2.one;
        internal virtual float LocalRadius => -1;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal override Vector2 LocalSize => size;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override float LocalRadius => radius;
    }

    /// <summary>
    /// Treated as the box around its points.
    /// </summary>
    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };

        internal override Vector2 LocalCenter => Bounds().center;
        internal override Vector2 LocalSize => Bounds().size;

        Rect Bounds()
        {
            if (points == null || points.Length == 0)
            {
                return new Rect(0, 0, 0, 0);
            }
            float minX = points[0].x, maxX = minX, minY = points[0].y, maxY = minY;
            foreach (Vector2 p in points)
            {
                minX = Math.Min(minX, p.x);
                maxX = Math.Max(maxX, p.x);
                minY = Math.Min(minY, p.y);
                maxY = Math.Max(maxY, p.y);
            }
            return new Rect(minX, minY, maxX - minX, maxY - minY);
        }
    }

    /// <summary>
    /// Only gameObject is filled in, whereas Unity's Collision2D also carries the colliders,
    /// contact points and relative velocity.
    /// </summary>
    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    /// <summary>
    /// Each frame after FixedUpdate: pairs of enabled colliders on active objects that overlap now
    /// and did not the frame before get the enter message on both sides.
    /// </summary>
    internal static class Contacts
    {
        static HashSet<long> s_Previous = new HashSet<long>();

        struct Shape
        {
            public Collider2D Collider;
            public Vector2 Center;
            public Vector2 Half;
            public float Radius;   // < 0 for a box
        }

        internal static void Clear()
        {
            s_Previous = new HashSet<long>();
        }

        internal static void Step()
        {
            var shapes = new List<Shape>();
            foreach (Collider2D c in World.Colliders)
            {
                if (!c.m_Destroyed && c.m_Enabled && c.m_GameObject.activeInHierarchy)
                {
                    shapes.Add(ShapeOf(c));
                }
            }
            // Sweep along x: only shapes whose x ranges meet are tested.
            int count = shapes.Count;
            var order = new int[count];
            var minX = new float[count];
            for (int i = 0; i < count; i++)
            {
                order[i] = i;
                minX[i] = MinX(shapes[i]);
            }
            Array.Sort(minX, order);
            var current = new HashSet<long>();
            var fresh = new List<(int, int)>();
            for (int oi = 0; oi < count; oi++)
            {
                Shape si = shapes[order[oi]];
                float maxX = MaxX(si);
                for (int oj = oi + 1; oj < count && minX[oj] <= maxX; oj++)
                {
                    Shape sj = shapes[order[oj]];
                    Collider2D a = si.Collider, b = sj.Collider;
                    if (a.m_GameObject == b.m_GameObject || !Overlap(si, sj))
                    {
                        continue;
                    }
                    // An overlap is reported with or without a Rigidbody2D on either side, whereas
                    // Unity reports contacts only when at least one of the two colliders has a
                    // Rigidbody2D.
                    Rigidbody2D ra = a.attachedRigidbody;
                    if (ra != null && ra == b.attachedRigidbody)
                    {
                        continue;
                    }
                    int lo = Math.Min(a.m_Id, b.m_Id), hi = Math.Max(a.m_Id, b.m_Id);
                    long key = ((long)lo << 32) | (uint)hi;
                    current.Add(key);
                    if (!s_Previous.Contains(key))
                    {
                        fresh.Add((Math.Min(order[oi], order[oj]), Math.Max(order[oi], order[oj])));
                    }
                }
            }
            // Messages go out in the colliders' creation order.
            fresh.Sort();
            // These sets yield only enter messages; Unity also sends stay and exit messages, which
            // never happens here.
            s_Previous = current;
            foreach (var (i, j) in fresh)
            {
                Collider2D a = shapes[i].Collider, b = shapes[j].Collider;
                bool trigger = a.isTrigger || b.isTrigger;
                Send(a, b, trigger);
                Send(b, a, trigger);
            }
        }

        static float MinX(Shape s) => s.Center.x - (s.Radius >= 0 ? s.Radius : s.Half.x);

        static float MaxX(Shape s) => s.Center.x + (s.Radius >= 0 ? s.Radius : s.Half.x);

        static Shape ShapeOf(Collider2D c)
        {
            Transform t = c.transform;
            Vector3 scale = t.lossyScale;
            Vector3 position = t.position;
            Vector2 local = c.offset + c.LocalCenter;
            var shape = new Shape
            {
                Collider = c,
                Center = new Vector2(position.x + local.x * scale.x, position.y + local.y * scale.y),
                Radius = -1
            };
            if (c.LocalRadius >= 0)
            {
                shape.Radius = c.LocalRadius * Math.Max(Math.Abs(scale.x), Math.Abs(scale.y));
            }
            else
            {
                Vector2 size = c.LocalSize;
                shape.Half = new Vector2(Math.Abs(size.x * scale.x) / 2, Math.Abs(size.y * scale.y) / 2);
            }
            return shape;
        }

        static bool Overlap(Shape a, Shape b)
        {
            if (a.Radius >= 0 && b.Radius >= 0)
            {
                float r = a.Radius + b.Radius;
                return (a.Center - b.Center).sqrMagnitude < r * r;
            }
            if (a.Radius >= 0 || b.Radius >= 0)
            {
                Shape circle = a.Radius >= 0 ? a : b, box = a.Radius >= 0 ? b : a;
                float nx = Mathf.Clamp(circle.Center.x, box.Center.x - box.Half.x, box.Center.x + box.Half.x);
                float ny = Mathf.Clamp(circle.Center.y, box.Center.y - box.Half.y, box.Center.y + box.Half.y);
                return (new Vector2(nx, ny) - circle.Center).sqrMagnitude < circle.Radius * circle.Radius;
            }
            return Math.Abs(a.Center.x - b.Center.x) < a.Half.x + b.Half.x && Math.Abs(a.Center.y - b.Center.y) < a.Half.y + b.Half.y;
        }

        // To the collider's object, and to its rigidbody's object when that is another one.
        static void Send(Collider2D self, Collider2D other, bool trigger)
        {
            object argument = other;
            if (!trigger)
            {
                argument = new Collision2D
                {
                    gameObject = other.m_GameObject
                };
            }
            Deliver(self.m_GameObject, argument, trigger);
            Rigidbody2D rb = self.attachedRigidbody;
            if (rb != null && rb.m_GameObject != self.m_GameObject)
            {
                Deliver(rb.m_GameObject, argument, trigger);
            }
        }

        static void Deliver(GameObject target, object argument, bool trigger)
        {
            if (!target.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in target.m_Components.ToArray())
            {
                if (c is MonoBehaviour mb && mb.m_Awoken && !mb.m_Destroyed)
                {
                    Messages.Call(mb, trigger ? mb.m_Messages.OnTriggerEnter2D : mb.m_Messages.OnCollisionEnter2D, argument);
                }
            }
        }
    }
}
