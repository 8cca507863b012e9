using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Draws a debug line through a list of points (the auto-move path).
/// </summary>
public class UEDebugRender
{
    GameObject mObj;
    LineRenderer mLine;

    public List<Vector3> PosList = new List<Vector3>();

    public void CreateLineRender()
    {
        if (mObj != null)
        {
            return;
        }
        mObj = new GameObject("UEDebugRender");
        mLine = mObj.AddComponent<LineRenderer>();
    }

    /// <summary>
    /// Sets point index, growing the list as needed.
    /// </summary>
    public void SetPoint(int index, Vector3 pos)
    {
        while (PosList.Count <= index)
        {
            PosList.Add(Vector3.zero);
        }
        PosList[index] = pos;
    }

    public void Update()
    {
        if (mLine == null)
        {
            return;
        }
        mLine.positionCount = PosList.Count;
        for (int i = 0; i < PosList.Count; i++)
        {
            mLine.SetPosition(i, PosList[i]);
        }
    }
}
