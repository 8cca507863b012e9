using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgArena3V3Result: the members the code calls on it.
/// </summary>
public class DlgArena3V3Result : DlgPanel
{

    public void Init(UEGSS2CArenaResult result)
    {
        throw new NotImplementedException();
    }
}
