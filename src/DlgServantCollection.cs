using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgServantCollection: the members the code calls on it.
/// </summary>
public class DlgServantCollection : DlgPanel
{
    public void PlayTweenCell(int index, object arg1, bool arg2)
    {
        throw new NotImplementedException();
    }
}
