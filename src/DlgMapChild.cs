using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgMapChild: the members the code calls on it.
/// </summary>
public class DlgMapChild : DlgChild
{
    public void ReSetSpecailPoint(object id, string icon, object arg2)
    {
        throw new NotImplementedException();
    }
}
