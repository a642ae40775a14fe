// Stand-in for the Unity engine's physics and camera: colliders that touch where their shapes
// overlap (translation only), contact messages, gravity for non-kinematic bodies, raycasts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Treats every collider as an axis-aligned box of its size, or as a sphere of its radius for a
    /// SphereCollider, placed at the object's position plus center. Physics.Step, run by the engine
    /// each frame, drops non-kinematic bodies under gravity until they touch something solid. It
    /// then sends enter messages for contacts that have just begun. Unlike Unity, a MeshCollider is
    /// only a box and no Stay or Exit message is ever sent. A body that lands simply stops, with no
    /// bounce. Raycast also reports a collider that contains the ray's origin, at distance zero.
    /// </summary>
    public class Collider : Component
    {
        public bool isTrigger;
        internal bool enabledSelf = true;
        public bool enabled { get { return enabledSelf; } set { enabledSelf = value; } }
        /// <summary>Offset of the shape from the object's position.</summary>
        public Vector3 center;
        /// <summary>The box the shape fills, as the scene gives it.</summary>
        public Vector3 size = new Vector3(1, 1, 1);

        internal Vector3 worldCenter { get { return transform.position + center; } }
        internal virtual float shapeRadius { get { return -1; } }
        internal bool live { get { return enabledSelf && !destroyed && gameObject.activeInHierarchy; } }
        internal Rigidbody body
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                {
                    var rb = t.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }
    }

    public class BoxCollider : Collider { }
    public class MeshCollider : Collider { }
    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override float shapeRadius { get { return radius; } }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        internal Vector3 velocity;
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public class Camera : Behaviour
    {
        /// <summary>Screen pixels per world unit of this plain stand-in's straight-on view.</summary>
        public const float PixelsPerUnit = 100f;

        public static Camera main
        {
            get
            {
                return Engine.SceneObjects().Where(go => go.activeInHierarchy && go.tag == "MainCamera")
                    .Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var eye = transform.position;
            return new Vector3(eye.x + (position.x - Screen.width / 2f) / PixelsPerUnit,
                eye.y + (position.y - Screen.height / 2f) / PixelsPerUnit, eye.z + position.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            var point = ScreenToWorldPoint(new Vector3(position.x, position.y, 0));
            return new Ray(point, Vector3.forward);
        }

        /// <summary>Where a world point shows on the screen (the host aims the mouse with it).</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var eye = transform.position;
            return new Vector3((position.x - eye.x) * PixelsPerUnit + Screen.width / 2f,
                (position.y - eye.y) * PixelsPerUnit + Screen.height / 2f, position.z - eye.z);
        }
    }

    public static class Physics
    {
        public const float Gravity = 9.81f;
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        internal static void Reset() { contacts.Clear(); }

        static List<Collider> LiveColliders()
        {
            return Engine.SceneObjects().Where(go => go.activeInHierarchy)
                .SelectMany(go => go.components.OfType<Collider>()).Where(c => c.live).ToList();
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float best = float.MaxValue;
            foreach (var c in LiveColliders())
            {
                float? t = Intersect(ray, c);
                if (t.HasValue && t.Value < best)
                {
                    best = t.Value;
                    hitInfo = new RaycastHit { collider = c };
                }
            }
            return hitInfo.collider != null;
        }

        static float? Intersect(Ray ray, Collider c)
        {
            var o = ray.origin - c.worldCenter;
            var d = ray.direction;
            if (c.shapeRadius >= 0)
            {
                float b = o.x * d.x + o.y * d.y + o.z * d.z;
                float q = o.x * o.x + o.y * o.y + o.z * o.z - c.shapeRadius * c.shapeRadius;
                float disc = b * b - q;
                if (disc < 0) return null;
                float t = -b - (float)Math.Sqrt(disc);
                return t >= 0 ? t : (q <= 0 ? 0 : (float?)null);
            }
            float near = float.MinValue, far = float.MaxValue;
            float[] origin = { o.x, o.y, o.z }, dir = { d.x, d.y, d.z }, half = { c.size.x / 2, c.size.y / 2, c.size.z / 2 };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(dir[i]) < 1e-9f)
                {
                    if (Math.Abs(origin[i]) > half[i]) return null;
                    continue;
                }
                float t1 = (-half[i] - origin[i]) / dir[i], t2 = (half[i] - origin[i]) / dir[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            if (near > far || far < 0) return null;
            return Math.Max(near, 0);
        }

        internal static bool Overlap(Collider a, Collider b)
        {
            if (a.shapeRadius >= 0 && b.shapeRadius >= 0)
                return (a.worldCenter - b.worldCenter).magnitude < a.shapeRadius + b.shapeRadius;
            if (a.shapeRadius >= 0) return SphereBox(a, b);
            if (b.shapeRadius >= 0) return SphereBox(b, a);
            var d = a.worldCenter - b.worldCenter;
            return Math.Abs(d.x) * 2 < a.size.x + b.size.x && Math.Abs(d.y) * 2 < a.size.y + b.size.y
                && Math.Abs(d.z) * 2 < a.size.z + b.size.z;
        }

        static bool SphereBox(Collider sphere, Collider box)
        {
            var p = sphere.worldCenter - box.worldCenter;
            var closest = new Vector3(Math.Clamp(p.x, -box.size.x / 2, box.size.x / 2),
                Math.Clamp(p.y, -box.size.y / 2, box.size.y / 2), Math.Clamp(p.z, -box.size.z / 2, box.size.z / 2));
            return (p - closest).magnitude < sphere.shapeRadius;
        }

        static bool Solid(Collider c) { return !c.isTrigger; }

        static bool Touching(Rigidbody rb, List<Collider> colliders)
        {
            var own = colliders.Where(c => c.body == rb && Solid(c)).ToList();
            return colliders.Any(o => Solid(o) && o.body != rb && own.Any(c => Overlap(c, o)));
        }

        /// <summary>Moves falling bodies, then sends the contact messages for contacts that begin.</summary>
        internal static void Step()
        {
            var colliders = LiveColliders();
            foreach (var rb in colliders.Select(c => c.body).Where(b => b != null && !b.isKinematic).Distinct().ToList())
            {
                if (Touching(rb, colliders))
                {
                    rb.velocity = Vector3.zero;
                    continue;
                }
                rb.velocity += Vector3.down * Gravity * Time.deltaTime;
                rb.transform.position += rb.velocity * Time.deltaTime;
                if (Touching(rb, colliders)) rb.velocity = Vector3.zero;
            }

            var now = new HashSet<(Collider, Collider)>();
            var moving = colliders.Where(c => c.body != null).ToList();
            foreach (var a in moving)
            {
                foreach (var b in colliders)
                {
                    if (a == b || a.body == b.body || !Overlap(a, b)) continue;
                    var pair = a.GetHashCode() < b.GetHashCode() ? (a, b) : (b, a);
                    if (!now.Add(pair) || contacts.Contains(pair)) continue;
                    Begin(pair.Item1, pair.Item2);
                }
            }
            contacts = now;
        }

        static void Begin(Collider a, Collider b)
        {
            if (a.isTrigger || b.isTrigger)
            {
                Engine.SendToObject(a.gameObject, "OnTriggerEnter", b);
                Engine.SendToObject(b.gameObject, "OnTriggerEnter", a);
                return;
            }
            // Solid contacts need a body that gravity moves, as in Unity.
            bool dynamic = (a.body != null && !a.body.isKinematic) || (b.body != null && !b.body.isKinematic);
            if (!dynamic) return;
            Engine.SendToObject(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
            Engine.SendToObject(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
        }
    }
}
