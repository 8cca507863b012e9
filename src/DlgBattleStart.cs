using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgBattleStart: the members the code calls on it.
/// </summary>
public class DlgBattleStart : DlgPanel
{
    public void SetCutDownTime(int count_down)
    {
        throw new NotImplementedException();
    }
}
