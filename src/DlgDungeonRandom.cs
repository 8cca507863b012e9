using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgDungeonRandom: the members the code calls on it.
/// </summary>
public class DlgDungeonRandom : DlgPanel
{
    public void RefreshTask()
    {
        throw new NotImplementedException();
    }

    public void RefreshRegisterState()
    {
        throw new NotImplementedException();
    }
}
