// Stands in for the Unity engine: UnityEngine.Rect.
using System;
using System.Globalization;

namespace UnityEngine
{
    [Serializable]
    public struct Rect : IEquatable<Rect>
    {
        float mX;
        float mY;
        float mWidth;
        float mHeight;

        public Rect(float x, float y, float width, float height) { mX = x; mY = y; mWidth = width; mHeight = height; }
        public Rect(Vector2 position, Vector2 size) { mX = position.x; mY = position.y; mWidth = size.x; mHeight = size.y; }
        public Rect(Rect source) { mX = source.mX; mY = source.mY; mWidth = source.mWidth; mHeight = source.mHeight; }

        public static Rect zero { get { return new Rect(0f, 0f, 0f, 0f); } }
        public static Rect MinMaxRect(float xmin, float ymin, float xmax, float ymax) { return new Rect(xmin, ymin, xmax - xmin, ymax - ymin); }
        public void Set(float x, float y, float width, float height) { mX = x; mY = y; mWidth = width; mHeight = height; }

        public float x { get { return mX; } set { mX = value; } }
        public float y { get { return mY; } set { mY = value; } }
        public float width { get { return mWidth; } set { mWidth = value; } }
        public float height { get { return mHeight; } set { mHeight = value; } }
        public Vector2 position { get { return new Vector2(mX, mY); } set { mX = value.x; mY = value.y; } }
        public Vector2 center
        {
            get { return new Vector2(mX + mWidth / 2f, mY + mHeight / 2f); }
            set { mX = value.x - mWidth / 2f; mY = value.y - mHeight / 2f; }
        }
        public Vector2 min { get { return new Vector2(xMin, yMin); } set { xMin = value.x; yMin = value.y; } }
        public Vector2 max { get { return new Vector2(xMax, yMax); } set { xMax = value.x; yMax = value.y; } }
        public Vector2 size { get { return new Vector2(mWidth, mHeight); } set { mWidth = value.x; mHeight = value.y; } }
        public float xMin { get { return mX; } set { float old = xMax; mX = value; mWidth = old - mX; } }
        public float yMin { get { return mY; } set { float old = yMax; mY = value; mHeight = old - mY; } }
        public float xMax { get { return mWidth + mX; } set { mWidth = value - mX; } }
        public float yMax { get { return mHeight + mY; } set { mHeight = value - mY; } }

        public bool Contains(Vector2 point)
        {
            return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
        }
        public bool Contains(Vector3 point)
        {
            return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
        }
        public bool Overlaps(Rect other)
        {
            return other.xMax > xMin && other.xMin < xMax && other.yMax > yMin && other.yMin < yMax;
        }

        public static bool operator ==(Rect lhs, Rect rhs) { return lhs.Equals(rhs); }
        public static bool operator !=(Rect lhs, Rect rhs) { return !lhs.Equals(rhs); }
        public override bool Equals(object other) { return other is Rect && Equals((Rect)other); }
        /// <summary>
        /// Fields are compared with ==, so a Rect holding NaN never equals itself here; Unity's
        /// Equals uses float.Equals, which counts NaN as equal to NaN.
        /// </summary>
        public bool Equals(Rect o) { return mX == o.mX && mY == o.mY && mWidth == o.mWidth && mHeight == o.mHeight; }
        public override int GetHashCode() { return mX.GetHashCode() ^ (mWidth.GetHashCode() << 2) ^ (mY.GetHashCode() >> 2) ^ (mHeight.GetHashCode() >> 1); }
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", mX, mY, mWidth, mHeight);
        }
    }
}
