using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgHomeBoardReward: the members the code calls on it.
/// </summary>
public class DlgHomeBoardReward : DlgPanel
{

    public void Init(UEGSS2CHomeVistorGatherResult cmd)
    {
        throw new NotImplementedException();
    }
}
