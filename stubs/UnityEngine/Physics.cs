// Stand-in for the Unity engine: plain physics. Bodies move by their velocity, forces and gravity at each fixed step;
// box and sphere colliders overlap by their shapes in world space and send trigger and collision messages; lines and rays test them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public bool useGravity = true;
        internal Vector3 force;

        // A force on a body of mass 1.
        public void AddForce(Vector3 value, ForceMode mode)
        {
            // The mode is ignored, so every call adds to the force applied over the next step,
            // which matches only Unity's Force mode.
            force += value;
        }
    }

    public class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool isTrigger;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public Rigidbody attachedRigidbody
        {
            get { return GetComponentInParent<Rigidbody>(); }
        }

        // The point nearest to p on or in the collider, in world space.
        internal virtual Vector3 Closest(Vector3 p)
        {
            return transform.position;
        }

        // Separating-axis data: the collider's centre and the half extents along its axes (spheres use the world axes).
        internal virtual void Box(out Vector3 center, out Vector3[] axes, out Vector3 extents)
        {
            center = transform.position;
            axes = new[] { Vector3.right, Vector3.up, Vector3.forward };
            extents = Vector3.zero;
        }

        // The world centre and the radius of a sphere around the collider, for an object at that world pose.
        internal virtual float Bound(Vector3 position, Quaternion rotation, Vector3 scale, out Vector3 worldCenter)
        {
            worldCenter = position;
            return 0;
        }

        internal bool Overlaps(Collider other)
        {
            SphereCollider sphere = this as SphereCollider ?? other as SphereCollider;
            Collider rest = sphere == this ? other : this;
            if (sphere != null)
            {
                Vector3 center = sphere.WorldCenter;
                return (rest.Closest(center) - center).magnitude <= sphere.WorldRadius;
            }
            Vector3 ca, cb, ea, eb;
            Vector3[] aa, ab;
            Box(out ca, out aa, out ea);
            other.Box(out cb, out ab, out eb);
            List<Vector3> tests = new List<Vector3>(aa);
            tests.AddRange(ab);
            foreach (Vector3 a in aa)
            {
                foreach (Vector3 b in ab)
                {
                    tests.Add(Vector3.Cross(a, b));
                }
            }
            foreach (Vector3 axis in tests)
            {
                if (axis.sqrMagnitude < 1e-8f)
                {
                    continue;
                }
                float ra = Project(aa, ea, axis);
                float rb = Project(ab, eb, axis);
                if (Mathf.Abs(Vector3.Dot(cb - ca, axis)) > ra + rb)
                {
                    return false;
                }
            }
            return true;
        }

        static float Project(Vector3[] axes, Vector3 extents, Vector3 axis)
        {
            return extents.x * Mathf.Abs(Vector3.Dot(axes[0], axis)) + extents.y * Mathf.Abs(Vector3.Dot(axes[1], axis)) + extents.z * Mathf.Abs(Vector3.Dot(axes[2], axis));
        }

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float distance;
            if (!Hit(ray.origin, ray.direction, out distance) || distance > maxDistance)
            {
                return false;
            }
            hitInfo.point = ray.GetPoint(distance);
            hitInfo.distance = distance;
            return true;
        }

        // Distance along a unit direction to where the line first meets the collider (0 when it starts inside).
        internal virtual bool Hit(Vector3 origin, Vector3 direction, out float distance)
        {
            Vector3 center, extents;
            Vector3[] axes;
            Box(out center, out axes, out extents);
            float near = 0, far = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                float e = i == 0 ? extents.x : i == 1 ? extents.y : extents.z;
                float offset = Vector3.Dot(center - origin, axes[i]);
                float speed = Vector3.Dot(direction, axes[i]);
                if (Mathf.Abs(speed) < 1e-8f)
                {
                    if (Mathf.Abs(offset) > e)
                    {
                        distance = 0;
                        return false;
                    }
                    continue;
                }
                float t1 = (offset - e) / speed, t2 = (offset + e) / speed;
                near = Mathf.Max(near, Mathf.Min(t1, t2));
                far = Mathf.Min(far, Mathf.Max(t1, t2));
            }
            distance = near;
            return near <= far;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override void Box(out Vector3 worldCenter, out Vector3[] axes, out Vector3 extents)
        {
            Quaternion rotation = transform.rotation;
            worldCenter = transform.TransformPoint(center);
            axes = new[] { rotation * Vector3.right, rotation * Vector3.up, rotation * Vector3.forward };
            Vector3 scale = transform.lossyScale;
            extents = new Vector3(Mathf.Abs(size.x * scale.x), Mathf.Abs(size.y * scale.y), Mathf.Abs(size.z * scale.z)) * 0.5f;
        }

        internal override float Bound(Vector3 position, Quaternion rotation, Vector3 scale, out Vector3 worldCenter)
        {
            worldCenter = position + rotation * Vector3.Scale(scale, center);
            return Vector3.Scale(scale, size).magnitude * 0.5f;
        }

        internal override Vector3 Closest(Vector3 p)
        {
            Vector3 c, e;
            Vector3[] axes;
            Box(out c, out axes, out e);
            Vector3 d = p - c;
            return c + axes[0] * Mathf.Clamp(Vector3.Dot(d, axes[0]), -e.x, e.x)
                + axes[1] * Mathf.Clamp(Vector3.Dot(d, axes[1]), -e.y, e.y)
                + axes[2] * Mathf.Clamp(Vector3.Dot(d, axes[2]), -e.z, e.z);
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal Vector3 WorldCenter
        {
            get { return transform.TransformPoint(center); }
        }

        internal float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
            }
        }

        internal override float Bound(Vector3 position, Quaternion rotation, Vector3 scale, out Vector3 worldCenter)
        {
            worldCenter = position + rotation * Vector3.Scale(scale, center);
            return radius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Max(Mathf.Abs(scale.y), Mathf.Abs(scale.z)));
        }

        internal override Vector3 Closest(Vector3 p)
        {
            Vector3 d = p - WorldCenter;
            return d.magnitude <= WorldRadius ? p : WorldCenter + d.normalized * WorldRadius;
        }

        internal override void Box(out Vector3 worldCenter, out Vector3[] axes, out Vector3 extents)
        {
            worldCenter = WorldCenter;
            axes = new[] { Vector3.right, Vector3.up, Vector3.forward };
            extents = Vector3.one * WorldRadius;
        }

        internal override bool Hit(Vector3 origin, Vector3 direction, out float distance)
        {
            Vector3 m = origin - WorldCenter;
            float b = Vector3.Dot(m, direction);
            float c = m.sqrMagnitude - WorldRadius * WorldRadius;
            float disc = b * b - c;
            distance = Mathf.Max(0, -b - Mathf.Sqrt(Mathf.Max(disc, 0)));
            return disc >= 0 && (c <= 0 || b < 0);
        }
    }

    public class Collision
    {
        public Vector3 relativeVelocity;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
    }

    public struct LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Yatch", "BoatAreaTrigger", "Island", "Buoy" };

        public int value;

        public static implicit operator int(LayerMask mask)
        {
            return mask.value;
        }

        public static implicit operator LayerMask(int value)
        {
            return new LayerMask { value = value };
        }

        // Each layer the project uses has the fixed number its project settings give it.
        public static int NameToLayer(string layerName)
        {
            return Array.IndexOf(names, layerName);
        }
    }

    public static class Physics
    {
        static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
        static readonly HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

        public static bool Linecast(Vector3 start, Vector3 end, int layerMask)
        {
            RaycastHit hit;
            return Linecast(start, end, out hit, layerMask);
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
        {
            hitInfo = new RaycastHit();
            bool any = false;
            float length = (end - start).magnitude;
            foreach (Collider collider in Object.FindObjectsOfType<Collider>())
            {
                RaycastHit hit;
                // Trigger colliders are skipped here, while Unity's line casts, under default
                // settings, report triggers too; and a line starting inside a collider hits it at
                // distance 0, where Unity ignores colliders that contain the line's start.
                if (collider.enabled && !collider.isTrigger && (layerMask & (1 << collider.gameObject.layer)) != 0
                    && collider.Raycast(new Ray(start, end - start), out hit, length) && (!any || hit.distance < hitInfo.distance))
                {
                    hitInfo = hit;
                    any = true;
                }
            }
            return any;
        }

        internal static void Step(float dt)
        {
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
            {
                if (!body.isKinematic)
                {
                    body.velocity += (body.useGravity ? body.force + gravity : body.force) * dt;
                    body.transform.position += body.velocity * dt;
                }
                body.force = Vector3.zero;
            }
            List<Collider> colliders = new List<Collider>();
            List<Rigidbody> bodies = new List<Rigidbody>();
            List<Vector3> centers = new List<Vector3>();
            List<float> reach = new List<float>();
            foreach (GameObject go in Player.world)
            {
                if ((object)go.transform.parent == null)
                {
                    Gather(go.transform, Vector3.zero, Quaternion.identity, Vector3.one, null, colliders, bodies, centers, reach);
                }
            }
            HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
            // Only pairs with a body can meet, and only when their bounding spheres do: each body's colliders against the rest,
            // a pair kept in the list's order.
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = 0; (object)bodies[i] != null && j < colliders.Count; j++)
                {
                    // Pairs count here even when every body in them is kinematic, while Unity
                    // sends collision messages only when at least one body is not kinematic.
                    if ((j > i || (object)bodies[j] == null) && (object)bodies[j] != bodies[i]
                        && (centers[i] - centers[j]).magnitude <= reach[i] + reach[j] && colliders[i].Overlaps(colliders[j]))
                    {
                        now.Add(j < i ? Tuple.Create(colliders[j], colliders[i]) : Tuple.Create(colliders[i], colliders[j]));
                    }
                }
            }
            // Only Enter and Exit messages go out; Unity also sends OnTriggerStay and
            // OnCollisionStay at each step while a pair keeps touching, and it pushes solid
            // colliders apart, which nothing here does.
            foreach (Tuple<Collider, Collider> pair in now)
            {
                if (!touching.Contains(pair))
                {
                    Contact(pair, "Enter");
                }
            }
            foreach (Tuple<Collider, Collider> pair in touching)
            {
                if (!now.Contains(pair) && Present(pair.Item1) && Present(pair.Item2))
                {
                    Contact(pair, "Exit");
                }
            }
            touching.Clear();
            touching.UnionWith(now);
        }

        // One walk down the active hierarchy, carrying each object's world pose: the enabled colliders, the body each moves with
        // and the centre and radius of a sphere around each.
        static void Gather(Transform t, Vector3 position, Quaternion rotation, Vector3 scale, Rigidbody body,
            List<Collider> colliders, List<Rigidbody> bodies, List<Vector3> centers, List<float> reach)
        {
            GameObject go = t.gameObject;
            if (go.destroyed || !go.activeSelf)
            {
                return;
            }
            position += rotation * Vector3.Scale(scale, t.m_LocalPosition);
            rotation = rotation * t.m_LocalRotation;
            scale = Vector3.Scale(scale, t.m_LocalScale);
            foreach (Component c in go.components)
            {
                body = c is Rigidbody && !c.destroyed ? (Rigidbody)c : body;
            }
            foreach (Component c in go.components)
            {
                Collider collider = c as Collider;
                if (collider != null && !c.destroyed && collider.enabled)
                {
                    Vector3 center;
                    reach.Add(collider.Bound(position, rotation, scale, out center));
                    centers.Add(center);
                    colliders.Add(collider);
                    bodies.Add(body);
                }
            }
            foreach (Transform child in t.children)
            {
                Gather(child, position, rotation, scale, body, colliders, bodies, centers, reach);
            }
        }

        static bool Present(Collider c)
        {
            return c && c.enabled && c.gameObject.activeInHierarchy;
        }

        static void Contact(Tuple<Collider, Collider> pair, string phase)
        {
            Collider a = pair.Item1, b = pair.Item2;
            if (a.isTrigger || b.isTrigger)
            {
                Send(a, "OnTrigger" + phase, b);
                Send(b, "OnTrigger" + phase, a);
                return;
            }
            Vector3 va = a.attachedRigidbody != null ? a.attachedRigidbody.velocity : Vector3.zero;
            Vector3 vb = b.attachedRigidbody != null ? b.attachedRigidbody.velocity : Vector3.zero;
            Send(a, "OnCollision" + phase, new Collision { relativeVelocity = va - vb });
            Send(b, "OnCollision" + phase, new Collision { relativeVelocity = vb - va });
        }

        // A message goes to the collider's object and, when that differs, to its rigidbody's object.
        static void Send(Collider target, string message, object argument)
        {
            Player.SendTo(target.gameObject, message, argument);
            Rigidbody body = target.attachedRigidbody;
            if (body != null && body.gameObject != target.gameObject)
            {
                Player.SendTo(body.gameObject, message, argument);
            }
        }

        internal static void Reset()
        {
            touching.Clear();
        }
    }
}
