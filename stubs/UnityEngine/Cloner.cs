// Stands in for the Unity engine: Object.Instantiate's deep copy of a GameObject tree (serialized fields, references remapped).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        /// <summary>
        /// Values nested up to this depth are copied; at this depth a value is shared with the
        /// original. Unity's serializer has a limit of 10 nested levels.
        /// </summary>
        const int kMaxDepth = 8;

        internal static Object Clone(Object original, Transform parent, bool worldStays, bool setPose, Vector3 position, Quaternion rotation)
        {
            GameObject srcGo = original as GameObject;
            Component srcComp = original as Component;
            if (srcGo == null && srcComp == null)
            {
                Object copy = original.CloneObject();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            if (srcGo == null) srcGo = srcComp.gameObject;

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceComparer.Instance);
            GameObject root = CopyTree(srcGo, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                Component from = pair.Key as Component;
                if (from != null && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            }
            root.name = srcGo.name + "(Clone)";
            if (parent != null) root.mTransform.SetParent(parent, worldStays);
            if (setPose)
            {
                root.mTransform.position = position;
                root.mTransform.rotation = rotation;
            }
            if (parent == null || parent.gameObject.inScene)
            {
                Engine.MoveIntoScene(root);
                if (root.activeInHierarchy) Engine.HierarchyActiveChanged(root, true);
            }
            if (srcComp != null) return map[srcComp];
            return root;
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name, true);
            go.mActiveSelf = src.mActiveSelf;
            go.layer = src.layer;
            go.tag = src.tag;
            go.mTransform.CopyLocal(src.mTransform);
            map[src] = go;
            map[src.mTransform] = go.mTransform;
            foreach (Component c in src.mComponents)
            {
                if (c is Transform || c.mDestroyed) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                Behaviour b = c as Behaviour;
                if (b != null) ((Behaviour)copy).mEnabled = b.mEnabled;
                go.AttachComponent(copy);
                map[c] = copy;
            }
            foreach (Transform child in src.mTransform.mChildren)
            {
                GameObject cc = CopyTree(child.mGameObject, map);
                cc.mTransform.mParent = go.mTransform;
                go.mTransform.mChildren.Add(cc.mTransform);
            }
            return go;
        }

        // Fields Unity serializes: public or [SerializeField], not static, const, readonly or [NonSerialized].
        internal static IEnumerable<FieldInfo> SerializedFields(Type t)
        {
            for (Type cur = t; cur != null && cur != typeof(object) && cur != typeof(MonoBehaviour) && cur != typeof(Behaviour)
                && cur != typeof(Component) && cur != typeof(Object); cur = cur.BaseType)
            {
                foreach (FieldInfo f in cur.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
                    // Skips compiler-generated backing fields, even ones marked [field:
                    // SerializeField]. Unity does serialize those.
                    if (f.Name.Contains("<")) continue;
                    yield return f;
                }
            }
        }

        // Engine components (camera, renderer ...) keep their whole state; script components their serialized fields.
        static IEnumerable<FieldInfo> CopiedFields(Type t)
        {
            if (t.Assembly == typeof(Object).Assembly)
            {
                for (Type cur = t; cur != null && cur != typeof(Component) && cur != typeof(Behaviour); cur = cur.BaseType)
                {
                    foreach (FieldInfo f in cur.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!f.IsInitOnly) yield return f;
                    }
                }
                yield break;
            }
            foreach (FieldInfo f in SerializedFields(t)) yield return f;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in CopiedFields(from.GetType()))
            {
                f.SetValue(to, CopyValue(f.GetValue(from), f.FieldType, map, 0));
            }
        }

        static object CopyValue(object v, Type declared, Dictionary<Object, Object> map, int depth)
        {
            // Null stays null here. Unity instead gives a null field of a [Serializable] class
            // type a new instance in the copy.
            if (v == null) return null;
            Object uo = v as Object;
            if (uo != null)
            {
                Object mapped;
                return map.TryGetValue(uo, out mapped) ? mapped : v;
            }
            Type t = v.GetType();
            // Structs are returned as they are. So a reference inside a struct to an object in the
            // copied tree still points at the original, where Unity would point it at the copy.
            if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType) return v;
            if (depth >= kMaxDepth) return v;
            if (t.IsArray)
            {
                Array src = (Array)v;
                Array dst = Array.CreateInstance(t.GetElementType(), src.Length);
                for (int i = 0; i < src.Length; i++) dst.SetValue(CopyValue(src.GetValue(i), t.GetElementType(), map, depth + 1), i);
                return dst;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList src = (IList)v;
                IList dst = (IList)Activator.CreateInstance(t);
                foreach (object e in src) dst.Add(CopyValue(e, t.GetGenericArguments()[0], map, depth + 1));
                return dst;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t))
            {
                object copy;
                try
                {
                    copy = Activator.CreateInstance(t, true);
                }
                catch (MissingMethodException)
                {
                    return v;
                }
                foreach (FieldInfo f in SerializedFields(t)) f.SetValue(copy, CopyValue(f.GetValue(v), f.FieldType, map, depth + 1));
                return copy;
            }
            // Values of other types, such as a public Dictionary, end up shared with the original.
            // Unity does not serialize them, so its copy keeps whatever the new component's
            // constructor set.
            return v;
        }

        sealed class ReferenceComparer : IEqualityComparer<Object>
        {
            internal static readonly ReferenceComparer Instance = new ReferenceComparer();
            public bool Equals(Object a, Object b) { return ReferenceEquals(a, b); }
            public int GetHashCode(Object o) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o); }
        }
    }
}
