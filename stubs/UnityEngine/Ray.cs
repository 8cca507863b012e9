// Stands in for the Unity engine: UnityEngine.Ray and RaycastHit.
namespace UnityEngine
{
    public struct Ray
    {
        Vector3 mOrigin;
        Vector3 mDirection;

        public Ray(Vector3 origin, Vector3 direction)
        {
            mOrigin = origin;
            mDirection = direction.normalized;
        }

        public Vector3 origin { get { return mOrigin; } set { mOrigin = value; } }
        public Vector3 direction { get { return mDirection; } set { mDirection = value.normalized; } }
        public Vector3 GetPoint(float distance) { return mOrigin + mDirection * distance; }
        public override string ToString() { return "Origin: " + mOrigin + ", Dir: " + mDirection; }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; set; }
        /// <summary>
        /// This is always the collider's transform here; Unity gives the hit Rigidbody's transform
        /// when there is one.
        /// </summary>
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

}
