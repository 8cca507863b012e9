using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgHintCover: the members the code calls on it.
/// </summary>
public class DlgHintCover : DlgPanel
{
    public void ShowHintALL(object arg0)
    {
        throw new NotImplementedException();
    }

    public bool SetHintCover(Vector3 top_left, Vector3 bottom_right, Vector3 topLeft, Vector3 bottomRight, object arg4)
    {
        throw new NotImplementedException();
    }
}
