using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgArenaResult: the members the code calls on it.
/// </summary>
public class DlgArenaResult : DlgPanel
{

    public void Init(bool isWin, UEDungeon.DUNGEON_TYPE dungeonType)
    {
        throw new NotImplementedException();
    }
}
