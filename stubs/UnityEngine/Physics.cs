// Stand-in for the Unity engine (not the engine itself): plain physics for this 2D-looking game. Colliders
// are boxes and spheres tested in the x/y plane (depth is ignored); overlaps send OnTriggerEnter when either
// collider is a trigger, otherwise OnCollisionEnter/Stay/Exit; SphereCast sweeps a circle.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        bool isEnabled = true;
        public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
        public bool isTrigger;
        /// <summary>
        /// The base box has zero size here; Unity's Collider.bounds is the world-space box that
        /// encloses the collider's shape.
        /// </summary>
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
        internal bool Live { get { return !destroyed && isEnabled && gameObject != null && gameObject.activeInHierarchy; } }
        internal virtual bool IsCircle { get { return false; } }
        internal virtual float Radius { get { return 0; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public override Bounds bounds
        {
            get
            {
                Vector3 s = Vector3.Scale(transform.lossyScale, size);
                // Rotation moves only the centre here, so a rotated box keeps its axis-aligned
                // size; Unity's bounds encloses the rotated box.
                return new Bounds(transform.TransformPoint(center), new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
            }
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        internal override bool IsCircle { get { return true; } }
        internal override float Radius
        {
            // Only the x and y scale count here, unlike Unity, which scales the radius by the
            // largest absolute axis of all three.
            get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); }
        }
        public override Bounds bounds
        {
            get { float r = Radius; return new Bounds(transform.TransformPoint(center), new Vector3(2 * r, 2 * r, 2 * r)); }
        }
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
        public ContactPoint[] contacts { get; internal set; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> triggerPairs = new HashSet<(Collider, Collider)>();
        static HashSet<(Collider, Collider)> collisionPairs = new HashSet<(Collider, Collider)>();

        internal static void Reset()
        {
            triggerPairs.Clear();
            collisionPairs.Clear();
        }

        static List<Collider> LiveColliders()
        {
            var list = new List<Collider>();
            foreach (GameObject g in EngineHost.objects)
            {
                if (g.destroyed || !g.activeInHierarchy) continue;
                foreach (Component c in g.components)
                {
                    if (c is Collider col && col.Live) list.Add(col);
                }
            }
            return list;
        }

        /// <summary>Finds the overlapping pairs and sends the trigger and collision messages.</summary>
        internal static void Step()
        {
            List<Collider> cols = LiveColliders();
            var nowTrigger = new HashSet<(Collider, Collider)>();
            var nowCollision = new HashSet<(Collider, Collider)>();
            var events = new List<(Collider a, Collider b, string kind, Vector3 point)>();
            for (int i = 0; i < cols.Count; i++)
            {
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    if (a.gameObject == b.gameObject) continue;
                    if (!Overlap(a, b, out Vector3 point)) continue;
                    var key = a.instanceId < b.instanceId ? (a, b) : (b, a);
                    if (a.isTrigger || b.isTrigger)
                    {
                        nowTrigger.Add(key);
                        if (!triggerPairs.Contains(key)) events.Add((a, b, "OnTriggerEnter", point));
                    }
                    else
                    {
                        nowCollision.Add(key);
                        events.Add((a, b, collisionPairs.Contains(key) ? "OnCollisionStay" : "OnCollisionEnter", point));
                    }
                }
            }
            foreach (var key in collisionPairs)
            {
                if (!nowCollision.Contains(key)) events.Add((key.Item1, key.Item2, "OnCollisionExit", Vector3.zero));
            }
            triggerPairs = nowTrigger;
            collisionPairs = nowCollision;
            foreach (var e in events)
            {
                // A handler may have switched a collider off or pooled its object since the pair was found.
                if (!e.a.Live || !e.b.Live) continue;
                if (e.kind == "OnTriggerEnter")
                {
                    Send(e.a.gameObject, e.kind, e.b);
                    if (e.a.Live && e.b.Live) Send(e.b.gameObject, e.kind, e.a);
                }
                else
                {
                    Send(e.a.gameObject, e.kind, MakeCollision(e.b, e.point));
                    if (e.a.Live && e.b.Live) Send(e.b.gameObject, e.kind, MakeCollision(e.a, e.point));
                }
            }
        }

        static Collision MakeCollision(Collider other, Vector3 point)
        {
            return new Collision { collider = other, contacts = new[] { new ContactPoint { point = point } } };
        }

        static void Send(GameObject go, string method, object arg)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                var m = Callbacks.Find(mb.GetType(), method);
                if (m != null) EngineHost.Call(mb, m, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
        }

        /// <summary>x/y overlap of two colliders; point is the middle of the overlap (box and box) or the
        /// point of the box nearest the circle's centre.</summary>
        internal static bool Overlap(Collider a, Collider b, out Vector3 point)
        {
            point = Vector3.zero;
            if (a.IsCircle && b.IsCircle)
            {
                Vector3 ca = a.bounds.center, cb = b.bounds.center;
                float dx = cb.x - ca.x, dy = cb.y - ca.y, r = a.Radius + b.Radius;
                point = (ca + cb) * 0.5f;
                return dx * dx + dy * dy < r * r;
            }
            if (a.IsCircle || b.IsCircle)
            {
                Collider circle = a.IsCircle ? a : b, box = a.IsCircle ? b : a;
                return CircleBox(circle.bounds.center, circle.Radius, box.bounds, out point);
            }
            Bounds ba = a.bounds, bb = b.bounds;
            float minX = Math.Max(ba.min.x, bb.min.x), maxX = Math.Min(ba.max.x, bb.max.x);
            float minY = Math.Max(ba.min.y, bb.min.y), maxY = Math.Min(ba.max.y, bb.max.y);
            point = new Vector3((minX + maxX) / 2, (minY + maxY) / 2, (ba.center.z + bb.center.z) / 2);
            return minX < maxX && minY < maxY;
        }

        static bool CircleBox(Vector3 c, float r, Bounds box, out Vector3 point)
        {
            float nx = Mathf.Clamp(c.x, box.min.x, box.max.x), ny = Mathf.Clamp(c.y, box.min.y, box.max.y);
            point = new Vector3(nx, ny, box.center.z);
            float dx = c.x - nx, dy = c.y - ny;
            return dx * dx + dy * dy < r * r;
        }

        /// <summary>Sweeps a circle from origin along direction; colliders that the circle already overlaps at
        /// the start are not reported, as in the engine. Triggers are not hit.</summary>
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            Vector3 dir = direction.normalized;
            const int steps = 8;
            List<Collider> cols = LiveColliders().Where(c => !c.isTrigger).ToList();
            var atStart = new HashSet<Collider>(cols.Where(c => Touches(c, origin, radius)));
            for (int s = 1; s <= steps; s++)
            {
                float d = maxDistance * s / steps;
                Vector3 p = origin + dir * d;
                foreach (Collider c in cols)
                {
                    if (atStart.Contains(c) || !Touches(c, p, radius)) continue;
                    hitInfo = new RaycastHit { collider = c, point = p + dir * radius, distance = d };
                    return true;
                }
            }
            return false;
        }

        static bool Touches(Collider c, Vector3 centre, float radius)
        {
            if (c.IsCircle)
            {
                Vector3 cc = c.bounds.center;
                float dx = cc.x - centre.x, dy = cc.y - centre.y, r = c.Radius + radius;
                return dx * dx + dy * dy < r * r;
            }
            return CircleBox(centre, radius, c.bounds, out _);
        }

        /// <summary>The finger went down: OnMouseDown goes to the scripts of the colliders under it.</summary>
        internal static void MouseDown(Vector3 screenPoint)
        {
            Camera cam = Camera.main;
            if (cam == null) return;
            Vector3 w = cam.ScreenToWorldPoint(screenPoint);
            foreach (Collider c in LiveColliders())
            {
                Bounds b = c.bounds;
                // Every collider whose box holds the point gets OnMouseDown, circles included.
                // Unity sends it only to the nearest collider hit by a ray from the camera.
                if (w.x >= b.min.x && w.x <= b.max.x && w.y >= b.min.y && w.y <= b.max.y) Send(c.gameObject, "OnMouseDown", null);
            }
        }
    }
}
