// Replaces NGUI's NGUITools: helpers for the object tree (add child, find in parents, layers, activation, destroy).
using UnityEngine;

public static class NGUITools
{
    private static float mGlobalVolume = 1f;

    /// <summary>
    /// Volume of NGUI's interface sounds (0..1).
    /// </summary>
    public static float soundVolume
    {
        get { return mGlobalVolume; }
        set { mGlobalVolume = Mathf.Clamp01(value); }
    }

    public static bool GetActive(Behaviour mb)
    {
        return mb != null && mb.enabled && mb.gameObject.activeInHierarchy;
    }

    public static bool GetActive(GameObject go)
    {
        return go != null && go.activeInHierarchy;
    }

    public static void SetActive(GameObject go, bool state)
    {
        if (go != null)
        {
            go.SetActive(state);
        }
    }

    /// <summary>
    /// A new empty child at the parent's origin, on the parent's layer.
    /// </summary>
    public static GameObject AddChild(GameObject parent)
    {
        GameObject go = new GameObject();
        if (parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    /// <summary>
    /// The component on the object or on its nearest parent that has one.
    /// </summary>
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        return go == null ? null : FindInParents<T>(go.transform);
    }

    public static T FindInParents<T>(Transform trans) where T : Component
    {
        while (trans != null)
        {
            T comp = trans.GetComponent<T>();
            if (comp != null)
            {
                return comp;
            }
            trans = trans.parent;
        }
        return null;
    }

    public static GameObject GetRoot(GameObject go)
    {
        if (go == null)
        {
            return null;
        }
        Transform t = go.transform;
        while (t.parent != null)
        {
            t = t.parent;
        }
        return t.gameObject;
    }

    /// <summary>
    /// Puts the object and all its children on the layer.
    /// </summary>
    public static void SetLayer(GameObject go, int layer)
    {
        if (go == null)
        {
            return;
        }
        go.layer = layer;
        Transform t = go.transform;
        for (int i = 0; i < t.childCount; i++)
        {
            SetLayer(t.GetChild(i).gameObject, layer);
        }
    }

    /// <summary>
    /// Destroys an object; a GameObject leaves its parent at once so that it no longer counts as a child.
    /// </summary>
    public static void Destroy(Object obj)
    {
        if (obj == null)
        {
            return;
        }
        GameObject go = obj as GameObject;
        if (go != null)
        {
            go.transform.parent = null;
        }
        Object.Destroy(obj);
    }

    public static void DestroyChildren(this Transform t)
    {
        if (t == null)
        {
            return;
        }
        while (t.childCount > 0)
        {
            Destroy(t.GetChild(0).gameObject);
        }
    }

    public static void DestroyChildren(GameObject go)
    {
        if (go != null)
        {
            DestroyChildren(go.transform);
        }
    }
}
