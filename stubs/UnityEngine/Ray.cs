// Stands in for the Unity engine: UnityEngine.Ray, RaycastHit and Plane.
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
        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public Rigidbody rigidbody { get { return collider != null ? collider.GetComponent<Rigidbody>() : null; } }
    }

    public struct Plane
    {
        Vector3 mNormal;
        float mDistance;

        public Plane(Vector3 inNormal, Vector3 inPoint)
        {
            mNormal = inNormal.normalized;
            mDistance = -Vector3.Dot(mNormal, inPoint);
        }

        public Plane(Vector3 inNormal, float d)
        {
            mNormal = inNormal.normalized;
            mDistance = d;
        }

        public Vector3 normal { get { return mNormal; } set { mNormal = value; } }
        public float distance { get { return mDistance; } set { mDistance = value; } }
        public float GetDistanceToPoint(Vector3 point) { return Vector3.Dot(mNormal, point) + mDistance; }
        public bool GetSide(Vector3 point) { return GetDistanceToPoint(point) > 0f; }

        public bool Raycast(Ray ray, out float enter)
        {
            float a = Vector3.Dot(ray.direction, mNormal);
            float num = -Vector3.Dot(ray.origin, mNormal) - mDistance;
            if (Mathf.Approximately(a, 0f))
            {
                enter = 0f;
                return false;
            }
            enter = num / a;
            return enter > 0f;
        }
    }
}
