using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgBattleResultCell: the members the code calls on it.
/// </summary>
public class DlgBattleResultCell : DlgGridCell
{
    public void InitPlayerTransform(object arg0, int index)
    {
        throw new NotImplementedException();
    }

    public void Init(UEGSS2CBattleResult.battle_info info, int index)
    {
        throw new NotImplementedException();
    }
}
