// Stands in for the Unity engine: colliders, collisions and LayerMask (no physics is simulated).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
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

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
        /// <summary>
        /// This stub always gives the hit collider's transform. Unity gives the attached
        /// Rigidbody's transform when the collider has one.
        /// </summary>
        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public Vector3 relativeVelocity { get; internal set; }
    }

    public struct LayerMask
    {
        int mMask;

        public int value { get { return mMask; } set { mMask = value; } }

        public static implicit operator int(LayerMask mask) { return mask.mMask; }
        public static implicit operator LayerMask(int intVal) { return new LayerMask { mMask = intVal }; }
    }
}
