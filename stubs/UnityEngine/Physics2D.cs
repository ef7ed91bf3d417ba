// Stand-in for Unity's 2D physics: box and circle colliders tested for overlap every fixed step
// (axis-aligned; rotation is ignored), trigger messages for any pair where one is a trigger, and
// collision messages for two solid colliders; as in Unity, only pairs where at least one collider
// has a Rigidbody2D meet at all. Bodies are not pushed apart: the scripts move everything themselves.
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }

        /// <summary>
        /// Here the collider is centred on the object's position, with no offset. Unity's colliders
        /// add their offset to that position.
        /// </summary>
        internal Vector3 WorldCenter { get { return transform.position; } }

        public virtual Bounds bounds { get { return new Bounds(WorldCenter, Vector3.zero); } }

        public virtual bool OverlapPoint(Vector2 point) { return bounds.Contains(point); }

        internal virtual bool Overlaps(Collider2D other)
        {
            return bounds.Intersects(other.bounds);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(WorldCenter, new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0));
            }
        }

        internal override bool Overlaps(Collider2D other)
        {
            if (other is CircleCollider2D c) return c.Overlaps(this);
            return bounds.Intersects(other.bounds);
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
            }
        }

        public override Bounds bounds { get { float d = WorldRadius * 2; return new Bounds(WorldCenter, new Vector3(d, d, 0)); } }

        public override bool OverlapPoint(Vector2 point) { return Vector2.Distance(point, WorldCenter) <= WorldRadius; }

        internal override bool Overlaps(Collider2D other)
        {
            if (other is CircleCollider2D c)
            {
                return Vector2.Distance(WorldCenter, c.WorldCenter) <= WorldRadius + c.WorldRadius;
            }
            Bounds b = other.bounds;
            Vector3 p = WorldCenter;
            float nx = Mathf.Clamp(p.x, b.min.x, b.max.x);
            float ny = Mathf.Clamp(p.y, b.min.y, b.max.y);
            return Vector2.Distance(new Vector2(nx, ny), p) <= WorldRadius;
        }
    }

    /// <summary>Marks a body for collision messages; the scripts move it, nothing is simulated.</summary>
    public class Rigidbody2D : Component
    {
    }

    /// <summary>
    /// This stub carries only the other collider. Unity's Collision2D also reports contact points,
    /// relative velocity and more.
    /// </summary>
    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public static class Physics2D
    {
        private static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();
        private static readonly HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();
        private static Dictionary<(Collider2D, Collider2D), bool> contacts = new Dictionary<(Collider2D, Collider2D), bool>();

        internal static void Reset()
        {
            ignored.Clear();
            contacts.Clear();
        }

        public static void IgnoreCollision(Collider2D a, Collider2D b)
        {
            if (a == null || b == null) return;
            ignored.Add((a, b));
            ignored.Add((b, a));
        }

        /// <summary>The layer matrix is a project setting: the host sets it once.</summary>
        public static void IgnoreLayerCollision(int a, int b)
        {
            ignoredLayers.Add((a, b));
            ignoredLayers.Add((b, a));
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
        {
            List<Collider2D> found = new List<Collider2D>();
            // Every live collider is tested, whatever its layer. Unity's default layer mask for
            // this query leaves out the Ignore Raycast layer.
            foreach (Collider2D c in Live())
            {
                Bounds b = c.bounds;
                bool hit;
                if (c is CircleCollider2D circle)
                {
                    hit = Vector2.Distance(point, circle.WorldCenter) <= radius + circle.WorldRadius;
                }
                else
                {
                    float nx = Mathf.Clamp(point.x, b.min.x, b.max.x);
                    float ny = Mathf.Clamp(point.y, b.min.y, b.max.y);
                    hit = Vector2.Distance(new Vector2(nx, ny), point) <= radius;
                }
                if (hit) found.Add(c);
            }
            return found.ToArray();
        }


        /// <summary>Enabled colliders on active objects of the loaded scene.</summary>
        internal static List<Collider2D> Live()
        {
            List<Collider2D> list = new List<Collider2D>();
            foreach (GameObject g in Host.AllSceneObjects())
            {
                if (!g.activeInHierarchy) continue;
                foreach (Component c in g.components)
                {
                    if (c is Collider2D col && col.enabled && col.IsAlive) list.Add(col);
                }
            }
            return list;
        }

        private static bool Ignored(Collider2D a, Collider2D b)
        {
            return ignored.Contains((a, b)) || ignoredLayers.Contains((a.gameObject.layer, b.gameObject.layer));
        }

        /// <summary>One fixed step: sends the enter, stay and exit messages of the pairs that touch now or did.</summary>
        internal static void Step()
        {
            List<Collider2D> live = Live();
            Dictionary<(Collider2D, Collider2D), bool> now = new Dictionary<(Collider2D, Collider2D), bool>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider2D a = live[i];
                    Collider2D b = live[j];
                    Rigidbody2D ra = a.attachedRigidbody;
                    Rigidbody2D rb = b.attachedRigidbody;
                    if (a.gameObject == b.gameObject || ra != null && ra == rb || Ignored(a, b)) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (ra == null && rb == null) continue;
                    if (a.Overlaps(b)) now[(a, b)] = trigger;
                }
            }
            Dictionary<(Collider2D, Collider2D), bool> before = contacts;
            contacts = now;
            foreach (KeyValuePair<(Collider2D, Collider2D), bool> pair in before)
            {
                if (!now.ContainsKey(pair.Key)) Notify(pair.Key.Item1, pair.Key.Item2, pair.Value, "Exit2D");
            }
            foreach (KeyValuePair<(Collider2D, Collider2D), bool> pair in now)
            {
                // Only trigger pairs get a Stay message in this stub. Unity also sends
                // OnCollisionStay2D while solid colliders stay in contact.
                if (!before.ContainsKey(pair.Key)) Notify(pair.Key.Item1, pair.Key.Item2, pair.Value, "Enter2D");
                else if (pair.Value) Notify(pair.Key.Item1, pair.Key.Item2, true, "Stay2D");
            }
        }

        /// <summary>
        /// Destroyed objects end their contacts at once, while they still exist, as Unity sends the
        /// exit messages when a collider is destroyed (Physics2D.callbacksOnDisable).
        /// </summary>
        internal static void Removing(List<GameObject> objects)
        {
            HashSet<GameObject> gone = new HashSet<GameObject>(objects);
            foreach (KeyValuePair<(Collider2D, Collider2D), bool> pair in contacts.ToList())
            {
                if (gone.Contains(pair.Key.Item1.gameObject) || gone.Contains(pair.Key.Item2.gameObject))
                {
                    contacts.Remove(pair.Key);
                    Notify(pair.Key.Item1, pair.Key.Item2, pair.Value, "Exit2D");
                }
            }
        }

        private static void Notify(Collider2D a, Collider2D b, bool trigger, string phase)
        {
            Deliver(a, b, trigger, phase);
            Deliver(b, a, trigger, phase);
        }

        private static void Deliver(Collider2D self, Collider2D other, bool trigger, string phase)
        {
            if (!self.IsAlive || !self.gameObject.activeInHierarchy) return;
            object arg = trigger ? (object)other : new Collision2D { collider = other };
            string method = (trigger ? "OnTrigger" : "OnCollision") + phase;
            Host.Send(self.gameObject, method, arg);
            Rigidbody2D body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject) Host.Send(body.gameObject, method, arg);
        }
    }
}
