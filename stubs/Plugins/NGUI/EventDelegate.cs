// Replaces NGUI's EventDelegate: a callback (or a target's method by name) kept in a list and run by Execute.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    public MonoBehaviour target;
    public string methodName;
    public bool oneShot = false;

    private Callback mCachedCallback;

    public EventDelegate() { }

    public EventDelegate(Callback call)
    {
        Set(call);
    }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        Set(target, methodName);
    }

    public bool isValid
    {
        get { return mCachedCallback != null || (target != null && !string.IsNullOrEmpty(methodName)); }
    }

    public void Set(Callback call)
    {
        mCachedCallback = call;
        target = call != null ? call.Target as MonoBehaviour : null;
        methodName = call != null ? call.Method.Name : null;
    }

    public void Set(MonoBehaviour target, string methodName)
    {
        this.target = target;
        this.methodName = methodName;
        mCachedCallback = null;
    }

    /// <summary>
    /// Runs the callback; returns false when there is nothing to run.
    /// </summary>
    public bool Execute()
    {
        if (mCachedCallback != null)
        {
            mCachedCallback();
            return true;
        }
        if (target != null && !string.IsNullOrEmpty(methodName))
        {
            MethodInfo method = null;
            for (Type t = target.GetType(); t != null && method == null; t = t.BaseType)
            {
                // Only methods without parameters are found here, unlike NGUI's EventDelegate,
                // which can also call a method whose arguments come from its parameter list.
                method = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            }
            if (method == null)
            {
                Debug.LogError("EventDelegate: " + target.GetType() + " has no method " + methodName + "()");
                return false;
            }
            method.Invoke(target, null);
            return true;
        }
        return false;
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return !isValid;
        }
        if (obj is Callback)
        {
            Callback callback = (Callback)obj;
            if (callback.Equals(mCachedCallback))
            {
                return true;
            }
            return mCachedCallback == null && ReferenceEquals(callback.Target, target) && callback.Method.Name == methodName;
        }
        EventDelegate del = obj as EventDelegate;
        if (del != null)
        {
            if (mCachedCallback != null || del.mCachedCallback != null)
            {
                return Equals(mCachedCallback, del.mCachedCallback);
            }
            return ReferenceEquals(target, del.target) && methodName == del.methodName;
        }
        return false;
    }

    public override int GetHashCode()
    {
        return mCachedCallback != null ? mCachedCallback.GetHashCode() : (methodName ?? string.Empty).GetHashCode();
    }

    public override string ToString()
    {
        return target != null ? target.GetType() + "/" + methodName : (methodName ?? "[delegate]");
    }

    /// <summary>
    /// Runs every delegate of the list; one-shot delegates are removed after they ran.
    /// </summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
        {
            return;
        }
        for (int i = 0; i < list.Count; )
        {
            EventDelegate del = list[i];
            // A null entry is removed from the list in this stub, whereas NGUI skips it and leaves
            // it in place.
            if (del == null)
            {
                list.RemoveAt(i);
                continue;
            }
            // An exception thrown here stops the rest of the list from running, whereas NGUI
            // catches and logs it for each delegate and goes on.
            del.Execute();
            // The callback may have changed the list.
            if (i >= list.Count)
            {
                break;
            }
            if (list[i] != del)
            {
                continue;
            }
            if (del.oneShot)
            {
                list.RemoveAt(i);
                continue;
            }
            ++i;
        }
    }

    public static bool IsValid(List<EventDelegate> list)
    {
        if (list != null)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] != null && list[i].isValid)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public static EventDelegate Set(List<EventDelegate> list, Callback callback)
    {
        if (list == null)
        {
            return null;
        }
        EventDelegate del = new EventDelegate(callback);
        list.Clear();
        list.Add(del);
        return del;
    }

    public static void Set(List<EventDelegate> list, EventDelegate del)
    {
        if (list != null)
        {
            list.Clear();
            list.Add(del);
        }
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        return Add(list, callback, false);
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        if (list == null)
        {
            return null;
        }
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] != null && list[i].Equals(callback))
            {
                return list[i];
            }
        }
        EventDelegate del = new EventDelegate(callback);
        del.oneShot = oneShot;
        list.Add(del);
        return del;
    }

    public static void Add(List<EventDelegate> list, EventDelegate ev)
    {
        Add(list, ev, ev != null && ev.oneShot);
    }

    public static void Add(List<EventDelegate> list, EventDelegate ev, bool oneShot)
    {
        if (list == null || ev == null)
        {
            return;
        }
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] != null && list[i].Equals(ev))
            {
                return;
            }
        }
        // This stub adds ev itself and overwrites its oneShot flag, whereas NGUI adds a new
        // delegate built from ev's target and method name and leaves ev unchanged.
        ev.oneShot = oneShot;
        list.Add(ev);
    }

    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        if (list != null)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] != null && list[i].Equals(callback))
                {
                    list.RemoveAt(i);
                    return true;
                }
            }
        }
        return false;
    }

    public static bool Remove(List<EventDelegate> list, EventDelegate ev)
    {
        if (list != null)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] != null && list[i].Equals(ev))
                {
                    list.RemoveAt(i);
                    return true;
                }
            }
        }
        return false;
    }
}
