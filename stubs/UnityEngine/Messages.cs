// Stands in for the Unity engine: finds and calls MonoBehaviour messages by name (private ones too), as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal enum MessageId
    {
        Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy,
        OnApplicationPause, OnApplicationFocus, OnApplicationQuit, Count
    }

    internal static class Messages
    {
        const BindingFlags kFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<Type, MethodInfo[]> sTables = new Dictionary<Type, MethodInfo[]>();
        static readonly Dictionary<string, MethodInfo> sByName = new Dictionary<string, MethodInfo>();

        static MethodInfo[] Table(Type t)
        {
            MethodInfo[] table;
            if (sTables.TryGetValue(t, out table)) return table;
            table = new MethodInfo[(int)MessageId.Count];
            for (int i = 0; i < table.Length; i++)
            {
                MessageId id = (MessageId)i;
                int argc = id == MessageId.OnApplicationPause || id == MessageId.OnApplicationFocus ? 1 : 0;
                table[i] = FindMethod(t, id.ToString(), argc);
            }
            sTables[t] = table;
            return table;
        }

        // The most derived method with this name and argument count (-1: any), private ones too; stops at MonoBehaviour.
        internal static MethodInfo FindMethod(Type t, string name, int argc)
        {
            string key = t.AssemblyQualifiedName + "|" + name + "|" + argc;
            MethodInfo found;
            lock (sByName)
            {
                if (sByName.TryGetValue(key, out found)) return found;
            }
            for (Type cur = t; cur != null && cur != typeof(MonoBehaviour) && cur != typeof(Behaviour) && cur != typeof(Component); cur = cur.BaseType)
            {
                foreach (MethodInfo m in cur.GetMethods(kFlags))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    int n = m.GetParameters().Length;
                    if (argc < 0 ? n <= 1 : n == argc)
                    {
                        found = m;
                        break;
                    }
                }
                if (found != null) break;
            }
            lock (sByName)
            {
                sByName[key] = found;
            }
            return found;
        }

        internal static void Call(MonoBehaviour mb, MessageId id) { Call(mb, id, null); }

        internal static void Call(MonoBehaviour mb, MessageId id, object arg)
        {
            MethodInfo m = Table(mb.GetType())[(int)id];
            if (m == null) return;
            Invoke(mb, m, m.GetParameters().Length == 1 ? new object[] { arg } : null);
        }

        static object Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try
            {
                object r = m.Invoke(mb, args);
                IEnumerator e = r as IEnumerator;
                if (e != null && !mb.mDestroyed && mb.gameObject.activeInHierarchy) mb.StartCoroutine(e);
                return r;
            }
            catch (TargetInvocationException ex)
            {
                Debug.LogException(ex.InnerException ?? ex);
            }
            catch (ArgumentException ex)
            {
                Debug.LogException(ex);
            }
            return null;
        }

        // SendMessage: calls the method on every behaviour of an active object; true when one had it.
        internal static bool Send(GameObject go, string methodName, object value)
        {
            if (go == null || go.mDestroyed || !go.activeInHierarchy) return false;
            bool any = false;
            foreach (Component c in go.mComponents.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.mDestroyed) continue;
                MethodInfo m = FindMethod(mb.GetType(), methodName, value != null ? 1 : -1);
                if (m == null) m = FindMethod(mb.GetType(), methodName, -1);
                if (m == null) continue;
                any = true;
                ParameterInfo[] ps = m.GetParameters();
                object[] args = null;
                if (ps.Length == 1)
                {
                    if (value != null && !ps[0].ParameterType.IsInstanceOfType(value)) continue;
                    args = new object[] { value };
                }
                Invoke(mb, m, args);
            }
            return any;
        }
    }
}
