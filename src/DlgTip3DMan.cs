using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgTip3DMan: the members the code calls on it.
/// </summary>
public class DlgTip3DMan : DlgPanel
{
    public void ShowSmallExpTip(Vector3 pos, long expInc)
    {
        throw new NotImplementedException();
    }
}
