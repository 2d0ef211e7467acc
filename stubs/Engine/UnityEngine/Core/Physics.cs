// Stand-in for Unity's physics (engine core): colliders, raycasts against them by layer, trigger
// messages between overlapping bounds, mouse-over messages, and rigidbodies that keep their velocities.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

    public struct LayerMask
    {
        /// <summary>
        /// Layer names come from this fixed table. Unity reads them from the project's tag and
        /// layer settings.
        /// </summary>
        static readonly string[] s_names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Library", "Fire", "NPC", "Face", "Stars", "Player" };
        public int value;
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int intVal) { return new LayerMask { value = intVal }; }
        public static int NameToLayer(string layerName) { return Array.IndexOf(s_names, layerName); }
        public static int GetMask(params string[] layerNames) { return layerNames.Select(NameToLayer).Where(l => l >= 0).Aggregate(0, (m, l) => m | 1 << l); }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform { get { return collider ? collider.transform : null; } }
        public Rigidbody rigidbody { get { return collider ? collider.attachedRigidbody : null; } }
    }

    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
        // The collider's shape in its own space: an axis-aligned box around center.
        internal abstract Vector3 LocalCenter { get; }
        internal abstract Vector3 LocalSize { get; }
        public Bounds bounds
        {
            get
            {
                var b = new Bounds(transform.TransformPoint(LocalCenter), Vector3.zero);
                Vector3 e = LocalSize * 0.5f;
                for (int i = 0; i < 8; i++)
                    b.Encapsulate(transform.TransformPoint(LocalCenter + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
                return b;
            }
        }
        internal virtual bool Cast(Ray ray, out float distance)
        {
            Vector3 o = transform.InverseTransformPoint(ray.origin);
            Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
            var local = new Bounds(LocalCenter, LocalSize);
            distance = 0;
            if (local.Contains(o) || !local.IntersectRay(new Ray(o, d), out float t)) return false;
            distance = (transform.TransformPoint(o + d.normalized * t) - ray.origin).magnitude;
            return true;
        }
        public Vector3 ClosestPoint(Vector3 position) { return bounds.ClosestPoint(position); }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalSize { get { return size; } }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalSize { get { return Vector3.one * radius * 2; } }
        internal override bool Cast(Ray ray, out float distance)
        {
            Vector3 c = transform.TransformPoint(center);
            Vector3 s = transform.lossyScale;
            float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
            Vector3 oc = ray.origin - c;
            float b = Vector3.Dot(oc, ray.direction), q = oc.sqrMagnitude - r * r;
            distance = -b - Mathf.Sqrt(Mathf.Max(0, b * b - q));
            return q > 0 && b * b - q >= 0 && distance >= 0;
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        public float height = 2f;
        public int direction = 1;
        internal override Vector3 LocalCenter { get { return center; } }
        /// <summary>
        /// Capsules are tested as this box, both for raycasts through Collider.Cast and for trigger
        /// bounds. Unity tests the rounded capsule shape, so hits near the box corners occur here
        /// but not in Unity.
        /// </summary>
        internal override Vector3 LocalSize
        {
            get { Vector3 s = Vector3.one * radius * 2; s[direction] = Mathf.Max(height, radius * 2); return s; }
        }
    }

    // The player's body: a capsule that moves without a Rigidbody and still sets off triggers.
    public class CharacterController : CapsuleCollider { }

    public class Mesh : Object
    {
        public Bounds bounds = new Bounds(Vector3.zero, Vector3.one);
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
        public bool convex;
        /// <summary>
        /// Only the box around the mesh bounds is used. Unity tests against the mesh's triangles.
        /// </summary>
        internal override Vector3 LocalCenter { get { return sharedMesh ? sharedMesh.bounds.center : Vector3.zero; } }
        internal override Vector3 LocalSize { get { return sharedMesh ? sharedMesh.bounds.size : Vector3.one; } }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        /// <summary>
        /// A PolygonCollider2D keeps this unit size, so its bounds ignore its points. Unity's
        /// bounds enclose the polygon.
        /// </summary>
        internal virtual Vector2 LocalSize { get { return Vector2.one; } }
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.TransformPoint(offset), new Vector3(LocalSize.x * Mathf.Abs(s.x), LocalSize.y * Mathf.Abs(s.y), 0));
            }
        }
    }
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 LocalSize { get { return size; } }
    }
    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points = new Vector2[0];
        public int pathCount = 1;
        /// <summary>
        /// Both path methods ignore index and pathCount and share one point array. Unity keeps a
        /// separate path for each index.
        /// </summary>
        public Vector2[] GetPath(int index) { return points; }
        public void SetPath(int index, Vector2[] path) { points = path; }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool isKinematic;
        public bool useGravity = true;
        public float mass = 1f;
        public float drag;
        public float maxAngularVelocity = 7f;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (!isKinematic) velocity += Change(force, mode);
        }
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            angularVelocity += Change(torque, mode);
            if (angularVelocity.magnitude > maxAngularVelocity) angularVelocity = angularVelocity.normalized * maxAngularVelocity;
        }
        public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { AddTorque(transform.TransformDirection(torque), mode); }
        Vector3 Change(Vector3 v, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Force: return v * Time.fixedDeltaTime / mass;
                case ForceMode.Acceleration: return v * Time.fixedDeltaTime;
                case ForceMode.Impulse: return v / mass;
                default: return v;
            }
        }
        /// <summary>
        /// useGravity and drag are not applied here, so velocity changes only through AddForce or
        /// direct assignment. Unity adds gravity and drag each physics step.
        /// </summary>
        internal void Integrate(float dt)
        {
            if (isKinematic) return;
            transform.position += velocity * dt;
            if (angularVelocity != Vector3.zero)
                transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
        }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public const int AllLayers = ~0;
        static readonly HashSet<(Component, Component)> s_contacts = new HashSet<(Component, Component)>();
        static GameObject s_mouseOver;

        static Physics() { EngineHost.ResetAll += () => { s_contacts.Clear(); s_mouseOver = null; }; }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { return Cast(ray, maxDistance, layerMask, out hitInfo); }
        public static bool Raycast(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { return Cast(ray, maxDistance, layerMask, out _); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { return Cast(new Ray(origin, direction), maxDistance, layerMask, out hitInfo); }
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { return Cast(new Ray(origin, direction), maxDistance, layerMask, out _); }

        static IEnumerable<T> Active<T>() where T : Component
        {
            foreach (GameObject go in EngineHost.SceneObjects)
                if (go.activeInHierarchy)
                    foreach (T c in go.GetComponents<T>()) yield return c;
        }

        static bool Cast(Ray ray, float maxDistance, int layerMask, out RaycastHit hit)
        {
            hit = new RaycastHit();
            float best = maxDistance;
            foreach (Collider c in Active<Collider>())
            {
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (c.Cast(ray, out float d) && d <= best)
                {
                    best = d;
                    // Unlike Unity, which gives the normal of the surface that was hit, the normal
                    // is always the reversed ray direction.
                    hit = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d), normal = -ray.direction };
                }
            }
            return hit.collider != null;
        }

        // Moves the rigidbodies, then sends OnTriggerEnter/Stay/Exit (and the 2D forms) to both sides
        // of every trigger pair whose bounds overlap; a 3D pair only when one side has a Rigidbody or
        // is a CharacterController, as in the engine.
        internal static void Simulate(float dt)
        {
            foreach (Rigidbody rb in Active<Rigidbody>().ToList()) rb.Integrate(dt);
            var now = new HashSet<(Component, Component)>();
            Overlaps(Active<Collider>().Where(c => c.enabled).ToDictionary(c => c, c => (c.isTrigger, c.bounds, c is CharacterController || c.attachedRigidbody != null)), now);
            // Every 2D pair counts as moving, so 2D triggers fire without a Rigidbody2D, which
            // Unity requires on at least one side.
            Overlaps(Active<Collider2D>().Where(c => c.enabled).ToDictionary(c => c, c => (c.isTrigger, c.bounds, true)), now);
            foreach (var pair in s_contacts.ToList())
                if (!now.Contains(pair)) { s_contacts.Remove(pair); Notify(pair, "Exit"); }
            foreach (var pair in now)
                Notify(pair, s_contacts.Add(pair) ? "Enter" : "Stay");
        }

        // Each pair of a trigger and another collider whose bounds overlap, once, bounds taken once a step.
        static void Overlaps<T>(Dictionary<T, (bool isTrigger, Bounds bounds, bool moves)> colliders, HashSet<(Component, Component)> now) where T : Component
        {
            // Overlap is tested only on world axis-aligned bounds. Rotated, round or capsule
            // shapes therefore trigger earlier than with Unity's exact shapes.
            foreach (var a in colliders.Where(c => c.Value.isTrigger))
                foreach (var b in colliders)
                    if (a.Key != b.Key && (a.Value.moves || b.Value.moves) && !(b.Value.isTrigger && b.Key.GetInstanceID() < a.Key.GetInstanceID()) && a.Value.bounds.Intersects(b.Value.bounds))
                        now.Add((a.Key, b.Key));
        }

        static void Notify((Component a, Component b) pair, string phase)
        {
            string suffix = pair.a is Collider2D ? "2D" : "";
            if (pair.a) EngineHost.Send(pair.a.gameObject, "OnTrigger" + phase + suffix, pair.b);
            if (pair.b) EngineHost.Send(pair.b.gameObject, "OnTrigger" + phase + suffix, pair.a);
        }

        // Sends OnMouseEnter/OnMouseExit for the collider under the mouse through the main camera.
        internal static void UpdateMouseOver()
        {
            Camera cam = Camera.main;
            GameObject over = null;
            if (cam && Raycast(cam.ScreenPointToRay(Input.mousePosition), out RaycastHit hit)) over = hit.collider.gameObject;
            if (over == s_mouseOver) return;
            if (s_mouseOver) EngineHost.Send(s_mouseOver, "OnMouseExit", null);
            s_mouseOver = over;
            if (over) EngineHost.Send(over, "OnMouseEnter", null);
        }
    }
}
