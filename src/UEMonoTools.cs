/*
 * Static helpers for Unity GameObjects: getting or adding components, destroying or reparenting
 * children, and searching for components across a hierarchy with control over inactive objects and
 * over the root object itself. The search helpers build on each other. GetComponentsInChildren
 * wraps Unity's lookup and can drop the root's own components, GetComponent and
 * GetComponentInChildren filter or pick from its result, and FindInParents repeats GetComponent up
 * the parent chain. Creation and destruction go through thin wrappers that forward to
 * SyraTixObjectUtil, so the removal helpers here use that path rather than calling Unity directly.
 */
using System.Collections.Generic;
using UnityEngine;
using BelraVex;

public class UEMonoTools 
{
    /// <summary>
    /// Returns the component of type T that is already on the target, and adds one only if none is
    /// there. If AddComponent also gives null, the failure is logged with the object name and type.
    /// A null target returns null without logging.
    /// </summary>
    public static T GetOrAddComponent<T>(GameObject target) where T : Component
    {
        if (target == null)
            return null;

        T component = target.GetComponent<T>();
        if (component == null)
        {
            component = target.AddComponent<T>();
            if (component == null)
            {
                UELogMan.LogError("Failed to add component on \"" + target.name + "\" : " + typeof(T), LoggerFile.LF_DEFAULT);
            }
        }
        return component;
    }

    /// <summary>
    /// Destroys every direct child through NGUITools.Destroy, and also the parent when
    /// includeParent is set. A null parent does nothing.
    /// </summary>
    public static void DestroyAllChildren(GameObject parent, bool includeParent = false)
    {
        if (parent == null)
            return;

        // The children are copied into a list first, so the destroy loop does not walk the
        // transform's child list while destruction may be changing it.
        List<GameObject> list = new List<GameObject>();
        for (int i = 0; i < parent.transform.childCount; i++)
        {
            list.Add(parent.transform.GetChild(i).gameObject);
        }

        for (int i = 0; i < list.Count; i++)
        {
            NGUITools.Destroy(list[i]);
        }
        list.Clear();
        // The parent is destroyed last, after all its children have been queued.
        if (includeParent)
        {
            NGUITools.Destroy(parent);
        }
    }

    /// <summary>
    /// Instantiates the prefab through the wrapper below, then attaches it to the parent with a
    /// reset local transform and the parent's layer.
    /// </summary>
    public static GameObject CreateChild(GameObject parent, GameObject childPrefab)
    {
        GameObject go = Instantiate(childPrefab) as GameObject;
        SetChildIdentity(parent, go);
        return go;
    }

    /// <summary>
    /// With a parent, the child is attached and its local position, rotation and scale are reset,
    /// so it sits exactly on the parent. Without a parent, it is detached and placed at the world
    /// origin with identity rotation and unit scale. A null child is ignored.
    /// </summary>
    public static void SetChildIdentity(GameObject parent, GameObject child, bool changeLayer = true)
    {
        if (child == null)
            return;

        if (parent != null)
        {
            child.transform.parent = parent.transform;
            child.transform.localPosition = Vector3.zero;
            child.transform.localRotation = Quaternion.identity;
            child.transform.localScale = Vector3.one;

            // Passing changeLayer false keeps the child's own layer, for example when it must
            // render on a different camera than its parent.
            if (changeLayer)
            {
                // Set the layer
                NGUITools.SetLayer(child, parent.layer);
            }
        }
        else
        {
            child.transform.parent = null;
            child.transform.position = Vector3.zero;
            child.transform.rotation = Quaternion.identity;
            child.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Swaps the world positions of the two objects through a temporary. Rotations, scales and
    /// parents are left unchanged.
    /// </summary>
    public static void ExchangePosition(GameObject a, GameObject b)
    {
        Vector3 tempPos = a.transform.position;
        a.transform.position = b.transform.position;
        b.transform.position = tempPos;
    }

    /// <summary>
    /// Wraps Unity's GetComponentsInChildren, which also returns components found on the parent
    /// itself. With includeParent false those are filtered out, and the result can then be null
    /// instead of an empty array: when nothing was found, or when the single match belongs to the
    /// parent. Example: a Collider only on the parent gives null, while one on the parent and one
    /// on a child gives a one-element array holding the child's.
    /// </summary>
    public static T[] GetComponentsInChildren<T>(GameObject parent, bool includeInactive = false, bool includeParent = true) where T : Component
    {
        T[] arr = null;

        T[] componentArr = parent.GetComponentsInChildren<T>(includeInactive);
        if (includeParent)
        {
            arr = componentArr;
        }
        else
        {
            if (componentArr != null)
            {
                if (componentArr.Length == 1)
                {
                    if (componentArr[0].gameObject != parent)
                    {
                        arr = componentArr;
                    }
                }
                else if (componentArr.Length > 1 )                
                {
                    List<T> list = new List<T>();
                    for (int i = 0; i < componentArr.Length; i++)
                    {
                        if (componentArr[i].gameObject == parent)
                            continue;

                        list.Add(componentArr[i]);
                    }

                    arr = list.ToArray();
                }
                
            }
        }

        return arr;
    }

    /// <summary>
    /// Returns the first T that sits on the parent object itself, not on its children. It scans the
    /// whole-hierarchy result from GetComponentsInChildren and keeps the entry whose gameObject is
    /// parent. Returns null when the parent carries none.
    /// </summary>
    public static T GetComponent<T>(GameObject parent, bool includeInactive = false) where T : Component
    {
        T[] arr = UEMonoTools.GetComponentsInChildren<T>(parent, includeInactive);
        for (int i = 0; i < arr.Length; i++)
        {
            if (arr[i] != null)
            {
                if (arr[i].gameObject == parent)
                {
                    return arr[i];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the first element of the search result, or null when the result is null or empty.
    /// With includeParent false, a component on the parent is never returned.
    /// </summary>
    public static T GetComponentInChildren<T>(GameObject parent, bool includeInactive = false, bool includeParent = true) where T : Component
    {
        T[] arr = UEMonoTools.GetComponentsInChildren<T>(parent, includeInactive, includeParent);
        if (arr != null && arr.Length > 0)
        {
            return arr[0];
        }
        return null;
    }

    /// <summary>
    /// Looks up a named descendant in two ways. First it tries Transform.Find, which matches a
    /// direct child name or a slash-separated path. If that fails, it scans every T below the
    /// parent, parent excluded, for an object whose name equals name exactly. A null parent or
    /// empty name returns null, and errors are logged only when showLog is set.
    /// </summary>
    public static T GetComponentInChildrenByName<T>(GameObject parent, string name, bool includeInactive = false, bool showLog = false) where T : Component
    {
        if (parent == null)
        {
            if (showLog)
            {
                UELogMan.LogError("parent == null", LoggerFile.LF_DEFAULT);
            }

            return null;
        }

        if (string.IsNullOrEmpty(name))
        {
            if (showLog)
            {
                UELogMan.LogError("string.IsNullOrEmpty(name)", LoggerFile.LF_DEFAULT);
            }
            return null;
        }

        Transform trans = parent.transform.Find(name);
        if (trans == null)
        {
            // Passing false for includeParent keeps the parent out of the name scan even when its
            // own name matches.
            T[] arr = UEMonoTools.GetComponentsInChildren<T>(parent, includeInactive, false);
            if (arr != null)
            {
                for (int i = 0; i < arr.Length; i++)
                {
                    if (arr[i] != null)
                    {
                        if (arr[i].gameObject.name.Equals(name))
                        {
                            return arr[i];
                        }
                    }
                }
            }

            if (showLog)
            {
                UELogMan.LogError("UI: " + parent.name + " does not have the element called " + name + " !", LoggerFile.LF_DEFAULT);
            }
            return null;
        }

        // When Find succeeds, the component is taken from that object only. If the component is
        // missing there, null is returned without falling back to the descendant scan.
        T component = trans.GetComponent<T>();
        if (component == null && showLog)
        {
            UELogMan.LogError("UI: " + name + " does not have the component!", LoggerFile.LF_DEFAULT);
        }

        return component;
    }

    /// <summary>
    /// Destroys, deferred rather than immediately, every T on the target itself but not on its
    /// children. Transform entries are skipped because Unity does not allow destroying a Transform;
    /// this matters when T is Component or Transform.
    /// </summary>
    public static void RemoveComponents<T>(GameObject target) where T : Component
    {
        if (target == null)
            return;

        T[] arr = target.GetComponents<T>();
        if (arr != null && arr.Length > 0)
        {
            for (int i = 0; i < arr.Length; i++)
            {
                if (arr[i] is Transform)
                    continue;

                Destroy(arr[i], false);
            }
        }
    }

    /// <summary>
    /// The creation and destruction wrappers below forward their arguments unchanged to
    /// SyraTixObjectUtil.
    /// </summary>
    public static Object Instantiate(Object original)
    {
        return SyraTixObjectUtil.Instantiate(original);
    }

    public static GameObject NewGameObject()
    {
       return SyraTixObjectUtil.NewGameObject();
    }

    public static GameObject NewGameObject(string name)
    {
        return SyraTixObjectUtil.NewGameObject(name);
    }

    public static GameObject NewGameObject(string name, params System.Type[] components)
    {
        return SyraTixObjectUtil.NewGameObject(name, components);
    }

    public static void Destroy(Object obj, bool immediate = false)
    {
        SyraTixObjectUtil.Destroy(obj, immediate);
    }

    /// <summary>
    /// Destroys, deferred, every T returned by GetComponentsInChildren with the same flags. A null
    /// or empty result destroys nothing.
    /// </summary>
    public static void RemoveComponentsInChildren<T>(GameObject parent, bool includeInactive = false, bool includeParent = true) where T : Component
    {
        T[] arr = UEMonoTools.GetComponentsInChildren<T>(parent, includeInactive, includeParent);
        if (arr != null && arr.Length > 0)
        {
            for (int i = 0; i < arr.Length; i++)
            {
                Destroy(arr[i], false);
            }
        }
    }

    /// <summary>
    /// Checks go first, then each ancestor in turn, stopping at the first object that itself
    /// carries T. Returns null when go is null or nothing up to the root has one. Each step calls
    /// GetComponent above, so every level scans that object's subtree before picking the object's
    /// own component.
    /// </summary>
    public static T FindInParents<T>(GameObject go, bool includeInactive = false) where T : Component
    {
        if (go == null) return null;

        T comp = UEMonoTools.GetComponent<T>(go, includeInactive);
        if (comp == null)
        {
            var t = go.transform.parent;

            while (t != null && comp == null)
            {
                comp = UEMonoTools.GetComponent<T>(t.gameObject, includeInactive);
                t = t.parent;
            }
        }
        return comp;
    }

    /// <summary>
    /// Walks upward starting from child itself, so IsChild(t, t) is true; a null argument returns
    /// false. Example: for the chain root/a/b, IsChild(root, b) checks b, then a, then root, and
    /// returns true.
    /// </summary>
    public static bool IsChild(Transform parent, Transform child)
    {
        if (parent == null || child == null)
            return false;

        while (child != null)
        {
            if (child == parent)
            {
                return true;
            }

            child = child.parent;
        }

        return false;
    }
}
