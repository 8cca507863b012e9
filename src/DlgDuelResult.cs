using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgDuelResult: the members the code calls on it.
/// </summary>
public class DlgDuelResult : DlgPanel
{
    public enum DUEL_RESULT
    {
        DUEL_DRAW = 0,
        DUEL_LOSE = 1,
        DUEL_WIN = 2,
    }

    public void SetResult(DUEL_RESULT result)
    {
        throw new NotImplementedException();
    }
}
