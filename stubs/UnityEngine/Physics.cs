// Stands in for the Unity engine: colliders, Rigidbody, LayerMask and Physics ray casts against box colliders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        // Distance along the ray to this collider, for Physics.Raycast.
        internal virtual bool RaycastLocal(Ray ray, out float distance, out Vector3 normal)
        {
            distance = 0f;
            normal = Vector3.zero;
            return false;
        }

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            float d;
            Vector3 n;
            hitInfo = new RaycastHit();
            if (!enabled || !RaycastLocal(ray, out d, out n) || d > maxDistance) return false;
            hitInfo.point = ray.GetPoint(d);
            hitInfo.normal = n;
            hitInfo.distance = d;
            hitInfo.collider = this;
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        public override Bounds bounds
        {
            get
            {
                Bounds b = new Bounds(transform.TransformPoint(center), Vector3.zero);
                Vector3 e = size * 0.5f;
                for (int i = 0; i < 8; i++)
                {
                    Vector3 c = new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z);
                    b.Encapsulate(transform.TransformPoint(center + c));
                }
                return b;
            }
        }

        internal override bool RaycastLocal(Ray ray, out float distance, out Vector3 normal)
        {
            Matrix4x4 toLocal = transform.worldToLocalMatrix;
            Vector3 o = toLocal.MultiplyPoint3x4(ray.origin);
            Vector3 d = toLocal.MultiplyVector(ray.direction);
            Vector3 sz = size;
            // Flat NGUI colliders (zero depth) still catch rays.
            if (sz.z == 0f) sz.z = 0.0001f;
            Bounds box = new Bounds(center, sz);
            float t;
            normal = -ray.direction;
            if (!box.IntersectRay(new Ray(o, d), out t))
            {
                distance = 0f;
                return false;
            }
            Vector3 localHit = o + d.normalized * t;
            distance = Vector3.Distance(ray.origin, transform.TransformPoint(localHit));
            return true;
        }
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }
        public bool convex { get; set; }
    }

    public class ControllerColliderHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public bool detectCollisions { get; set; } = true;
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

        public void MovePosition(Vector3 p) { transform.position = p; }
        public void MoveRotation(Quaternion r) { transform.rotation = r; }
        public void Sleep() { velocity = Vector3.zero; }
        public void WakeUp() { }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public Vector3 relativeVelocity { get; internal set; }
    }

    public struct LayerMask
    {
        int mMask;

        static readonly string[] sLayerNames = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        public int value { get { return mMask; } set { mMask = value; } }

        public static implicit operator int(LayerMask mask) { return mask.mMask; }
        public static implicit operator LayerMask(int intVal) { return new LayerMask { mMask = intVal }; }

        public static string LayerToName(int layer)
        {
            if (layer >= 0 && layer < sLayerNames.Length) return sLayerNames[layer];
            return "";
        }

        public static int NameToLayer(string layerName)
        {
            for (int i = 0; i < sLayerNames.Length; i++)
            {
                if (sLayerNames[i] == layerName && layerName.Length > 0) return i;
            }
            return -1;
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string n in layerNames)
            {
                int l = NameToLayer(n);
                if (l >= 0) mask |= 1 << l;
            }
            return mask;
        }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;
        public const int AllLayers = -1;
        public const int IgnoreRaycastLayer = 4;

        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            return Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            RaycastHit[] hits = RaycastAll(ray, maxDistance, layerMask);
            hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
            return hits.Length > 0;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            RaycastHit hit;
            return Raycast(new Ray(origin, direction), out hit, maxDistance, layerMask);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance)
        {
            RaycastHit hit;
            return Raycast(new Ray(origin, direction), out hit, maxDistance, DefaultRaycastLayers);
        }

        public static RaycastHit[] RaycastAll(Ray ray) { return RaycastAll(ray, float.PositiveInfinity, DefaultRaycastLayers); }
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance) { return RaycastAll(ray, maxDistance, DefaultRaycastLayers); }

        // Every enabled collider of an active object on the mask, nearest first.
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Object o in Engine.FindObjects(typeof(Collider)))
            {
                Collider c = (Collider)o;
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                RaycastHit hit;
                if (c.Raycast(ray, out hit, maxDistance)) hits.Add(hit);
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius) { return OverlapSphere(position, radius, AllLayers); }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            List<Collider> list = new List<Collider>();
            foreach (Object o in Engine.FindObjects(typeof(Collider)))
            {
                Collider c = (Collider)o;
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (c.bounds.SqrDistance(position) <= radius * radius) list.Add(c);
            }
            return list.ToArray();
        }

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore) { }
        public static void IgnoreLayerCollision(int layer1, int layer2) { }
    }
}
