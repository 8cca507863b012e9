using UnityEngine;

/// <summary>
/// Creating, copying and destroying scene objects, in one place for the game and the engine side.
/// </summary>
public static class SyraTixObjectUtil
{
    public static Object Instantiate(Object original)
    {
        return Object.Instantiate(original);
    }

    public static GameObject NewGameObject()
    {
        return new GameObject();
    }

    public static GameObject NewGameObject(string name)
    {
        return new GameObject(name);
    }

    public static GameObject NewGameObject(string name, params System.Type[] components)
    {
        return new GameObject(name, components);
    }

    public static void Destroy(Object obj, bool immediate = false)
    {
        if (obj == null)
            return;

        if (immediate)
        {
            Object.DestroyImmediate(obj);
        }
        else
        {
            Object.Destroy(obj);
        }
    }

    /// <summary>
    /// Puts go on layer, with all its children too when recursive.
    /// </summary>
    public static void SetLayer(GameObject go, int layer, bool recursive)
    {
        if (go == null)
            return;

        go.layer = layer;
        if (!recursive)
            return;

        Transform t = go.transform;
        for (int i = 0; i < t.childCount; i++)
        {
            SetLayer(t.GetChild(i).gameObject, layer, true);
        }
    }

    /// <summary>
    /// The transform named name anywhere under go (go's own included); null when there is none.
    /// </summary>
    public static Transform GetGameObjectTransform(GameObject go, string name)
    {
        if (go == null)
            return null;

        return FindChild(go.transform, name);
    }

    private static Transform FindChild(Transform t, string name)
    {
        if (t.name == name)
            return t;

        for (int i = 0; i < t.childCount; i++)
        {
            Transform found = FindChild(t.GetChild(i), name);
            if (found != null)
                return found;
        }
        return null;
    }
}
