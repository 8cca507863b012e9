using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgVision3V3Win: the members the code calls on it.
/// </summary>
public class DlgVision3V3Win : DlgPanel
{
    public void SetInfo(UEGSS2CBloodArenaBuffChoose bloodBuffChoose, uint time)
    {
        throw new NotImplementedException();
    }
}
