// Stands in for the Unity engine: UnityEngine.Object (identity, destroyed-equals-null, Destroy, Instantiate, Find).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int sNextInstanceId;

        int mInstanceId = System.Threading.Interlocked.Increment(ref sNextInstanceId);
        string mName = "";
        internal bool mDestroyed;
        internal bool mDestroyPending;

        public virtual string name
        {
            get { return mName; }
            set { mName = value ?? ""; }
        }

        public HideFlags hideFlags { get; set; }

        public int GetInstanceID() { return mInstanceId; }

        static bool IsNullLike(Object o)
        {
            return ReferenceEquals(o, null) || o.mDestroyed;
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNullLike(x), yn = IsNullLike(y);
            if (xn && yn) return true;
            if (xn || yn) return false;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) { return !(x == y); }

        public static implicit operator bool(Object exists) { return !IsNullLike(exists); }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (o == null && other != null && !(other is Object)) return false;
            return this == o;
        }

        public override int GetHashCode() { return mInstanceId; }

        public override string ToString()
        {
            if (mDestroyed) return "null";
            return name + " (" + GetType().FullName + ")";
        }

        // A copy of a plain asset (material, texture, mesh ...) for Instantiate.
        internal virtual Object CloneObject()
        {
            Object copy = (Object)MemberwiseClone();
            copy.mInstanceId = System.Threading.Interlocked.Increment(ref sNextInstanceId);
            copy.mDestroyed = false;
            copy.mDestroyPending = false;
            return copy;
        }

        // Called once when the object is really destroyed.
        internal virtual void DestroyNow()
        {
            mDestroyed = true;
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (IsNullLike(obj)) return;
            Engine.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }

        /// <summary>
        /// This stub ignores allowDestroyingAssets and destroys an asset like any other object.
        /// Unity refuses to destroy an asset unless this flag is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (IsNullLike(obj)) return;
            obj.DestroyNow();
        }

        public static void DestroyObject(Object obj) { Destroy(obj, 0f); }
        public static void DestroyObject(Object obj, float t) { Destroy(obj, t); }

        public static void DontDestroyOnLoad(Object target)
        {
            if (IsNullLike(target)) return;
            GameObject go = target as GameObject;
            if (go == null && target is Component) go = ((Component)target).gameObject;
            if (go != null) go.transform.root.gameObject.mDontDestroyOnLoad = true;
        }

        public static Object Instantiate(Object original)
        {
            return Instantiate(original, null, false);
        }

        public static Object Instantiate(Object original, Transform parent)
        {
            return Instantiate(original, parent, false);
        }

        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
        {
            if (IsNullLike(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            return Cloner.Clone(original, parent, instantiateInWorldSpace, false, Vector3.zero, Quaternion.identity);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            if (IsNullLike(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            return Cloner.Clone(original, null, false, true, position, rotation);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
        {
            if (IsNullLike(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            return Cloner.Clone(original, parent, false, true, position, rotation);
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Instantiate((Object)original, parent, worldPositionStays); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Instantiate((Object)original, position, rotation, parent); }

        public static Object FindObjectOfType(Type type)
        {
            foreach (Object o in Engine.FindObjects(type))
            {
                return o;
            }
            return null;
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        public static Object[] FindObjectsOfType(Type type)
        {
            return new List<Object>(Engine.FindObjects(type)).ToArray();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> list = new List<T>();
            foreach (Object o in Engine.FindObjects(typeof(T))) list.Add((T)o);
            return list.ToArray();
        }
    }
}
