using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A grid whose few child cells stand for a longer list: each child shows the real index its
/// position stands for, between minIndex and maxIndex.
/// </summary>
public class DlgGridRecycle : DlgGrid
{
    public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex, bool isScroll);

    public OnInitializeItem onInitializeItem;
    public int minIndex = 0;
    public int maxIndex = 0;
    public bool cullContent = true;

    /// <summary>
    /// Places the children at the positions of the real indexes from startIndex on.
    /// </summary>
    public void ResetChildPositions(int startIndex)
    {
        List<Transform> list = GetChildList();
        int count = maxIndex - minIndex + 1;
        for (int i = 0; i < list.Count; i++)
        {
            int realIndex = Mathf.Clamp(startIndex + i, minIndex, Mathf.Max(minIndex, maxIndex));
            list[i].localPosition = GetCellPosition(realIndex - minIndex, Mathf.Max(count, list.Count));
        }
    }

    /// <summary>
    /// Moves the children to stand for the indexes from startIndex on and tells the owner.
    /// </summary>
    public void ScrollTo(int startIndex)
    {
        ResetChildPositions(startIndex);
        List<Transform> list = GetChildList();
        for (int i = 0; i < list.Count; i++)
        {
            if (onInitializeItem != null)
            {
                onInitializeItem(list[i].gameObject, i, startIndex + i, true);
            }
        }
    }
}
