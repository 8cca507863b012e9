using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgLeaguePower: the members the code calls on it.
/// </summary>
public class DlgLeaguePower : DlgPanel
{
    public void SetData()
    {
        throw new NotImplementedException();
    }
}
