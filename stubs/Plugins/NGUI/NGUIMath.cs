// Replaces NGUI's NGUIMath: pivot offsets and the bounds of widgets relative to a transform.
using System.Collections.Generic;
using UnityEngine;

public static class NGUIMath
{
    // Objects whose widgets content bounds leave out; true also leaves out the whole subtree.
    private static readonly Dictionary<GameObject, bool> msIgnoreMarks = new Dictionary<GameObject, bool>();

    /// <summary>
    /// Where the pivot sits in a rectangle: 0..1 from left to right and from bottom to top.
    /// </summary>
    public static Vector2 GetPivotOffset(UIWidget.Pivot pv)
    {
        Vector2 v = Vector2.zero;
        if (pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Bottom)
        {
            v.x = 0.5f;
        }
        else if (pv == UIWidget.Pivot.TopRight || pv == UIWidget.Pivot.Right || pv == UIWidget.Pivot.BottomRight)
        {
            v.x = 1f;
        }
        if (pv == UIWidget.Pivot.Left || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Right)
        {
            v.y = 0.5f;
        }
        else if (pv == UIWidget.Pivot.TopLeft || pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.TopRight)
        {
            v.y = 1f;
        }
        return v;
    }

    /// <summary>
    /// Marks an object so that content bounds leave out its widget (and with includeChildren, those below it).
    /// </summary>
    public static void AddContentIgnoreMark(GameObject go, bool includeChildren)
    {
        if (go != null)
        {
            msIgnoreMarks[go] = includeChildren;
        }
    }

    public static bool IsContentIgnored(GameObject go)
    {
        bool children;
        if (go == null)
        {
            return false;
        }
        if (msIgnoreMarks.TryGetValue(go, out children))
        {
            return true;
        }
        for (Transform t = go.transform.parent; t != null; t = t.parent)
        {
            if (msIgnoreMarks.TryGetValue(t.gameObject, out children) && children)
            {
                return true;
            }
        }
        return false;
    }

    public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content)
    {
        return CalculateRelativeWidgetBounds(relativeTo, content, false, true, false);
    }

    /// <summary>
    /// Bounds of the content's widgets in relativeTo's space; useIgnoreMark leaves out the marked objects.
    /// </summary>
    public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content, bool considerInactive, bool considerChildren, bool useIgnoreMark)
    {
        if (content == null || relativeTo == null)
        {
            return new Bounds(Vector3.zero, Vector3.zero);
        }
        UIWidget[] widgets;
        if (considerChildren)
        {
            widgets = content.GetComponentsInChildren<UIWidget>(considerInactive);
        }
        else
        {
            UIWidget w = content.GetComponent<UIWidget>();
            widgets = w != null ? new UIWidget[] { w } : new UIWidget[0];
        }
        bool found = false;
        Vector3 min = Vector3.zero;
        Vector3 max = Vector3.zero;
        for (int i = 0; i < widgets.Length; i++)
        {
            UIWidget w = widgets[i];
            if (!considerInactive && !w.enabled)
            {
                continue;
            }
            if (useIgnoreMark && IsContentIgnored(w.gameObject))
            {
                continue;
            }
            Vector3[] corners = w.worldCorners;
            for (int j = 0; j < 4; j++)
            {
                Vector3 v = relativeTo.InverseTransformPoint(corners[j]);
                if (!found)
                {
                    min = v;
                    max = v;
                    found = true;
                }
                else
                {
                    min = Vector3.Min(min, v);
                    max = Vector3.Max(max, v);
                }
            }
        }
        if (!found)
        {
            return new Bounds(Vector3.zero, Vector3.zero);
        }
        Bounds b = new Bounds(min, Vector3.zero);
        b.Encapsulate(max);
        return b;
    }
}
