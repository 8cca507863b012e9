using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgLargeExp: the members the code calls on it.
/// </summary>
public class DlgLargeExp : DlgChild
{
    public bool IsPlaying;

    public void PlayTween(IncExp incExp, Vector3 oriPos)
    {
        throw new NotImplementedException();
    }

    public void GetCurLevelNeedExp(int curLevel)
    {
        throw new NotImplementedException();
    }

    public long CurLevelNeedExp;
}
