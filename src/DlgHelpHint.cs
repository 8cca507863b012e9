using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgHelpHint: the members the code calls on it.
/// </summary>
public class DlgHelpHint : DlgPanel
{
    public int HintType;

    public string HintText;

    public int FrameType;

    public int ModelID;

    public int ModelNameID;

    public int AudioID;

    public bool AlignToRect(object transform, int[] imgRect)
    {
        throw new NotImplementedException();
    }

    public bool AlignToImage(object alignImg)
    {
        throw new NotImplementedException();
    }

    public Vector3[] AlignCorners = new Vector3[4];

    public void ShowInfo()
    {
        throw new NotImplementedException();
    }
}
