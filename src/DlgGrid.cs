using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays its children out in a grid of cellWidth x cellHeight cells, maxPerLine per line (0: one
/// line), from its pivot corner; centerAlign centres a short line.
/// </summary>
public class DlgGrid : MonoBehaviour
{
    public enum Arrangement
    {
        Horizontal,
        Vertical,
    }

    public Arrangement arrangement = Arrangement.Vertical;
    public int maxPerLine = 0;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
    public bool centerAlign = false;
    public bool hideInactive = true;
    public bool repositionNow = false;

    /// <summary>
    /// The children in sibling order, without the inactive ones when hideInactive is set.
    /// </summary>
    public List<Transform> GetChildList()
    {
        List<Transform> list = new List<Transform>();
        Transform t = transform;
        for (int i = 0; i < t.childCount; i++)
        {
            Transform child = t.GetChild(i);
            if (!hideInactive || child.gameObject.activeSelf)
            {
                list.Add(child);
            }
        }
        return list;
    }

    /// <summary>
    /// Local position of the cell at the given slot.
    /// </summary>
    public Vector3 GetCellPosition(int slot, int count)
    {
        int perLine = maxPerLine > 0 ? maxPerLine : Mathf.Max(count, 1);
        int line = slot / perLine;
        int col = slot % perLine;
        float offset = 0f;
        if (centerAlign)
        {
            int inLine = Mathf.Min(perLine, count - line * perLine);
            offset = (perLine - inLine) * 0.5f;
        }
        float x, y;
        if (arrangement == Arrangement.Horizontal)
        {
            x = (col + offset) * cellWidth;
            y = -line * cellHeight;
        }
        else
        {
            x = line * cellWidth;
            y = -(col + offset) * cellHeight;
        }
        // Grids growing from a bottom pivot go upward.
        if (pivot == UIWidget.Pivot.BottomLeft || pivot == UIWidget.Pivot.Bottom || pivot == UIWidget.Pivot.BottomRight)
        {
            y = -y;
        }
        return new Vector3(x, y, 0f);
    }

    public virtual void Reposition()
    {
        repositionNow = false;
        List<Transform> list = GetChildList();
        for (int i = 0; i < list.Count; i++)
        {
            list[i].localPosition = GetCellPosition(i, list.Count);
        }
    }

    protected virtual void Update()
    {
        if (repositionNow)
        {
            Reposition();
        }
    }
}
