using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgWingQuenchingPoint: the members the code calls on it.
/// </summary>
public class DlgWingQuenchingPoint : DlgChild
{
    public void SetPointEffect(QuenchingPointAttr arg0)
    {
        throw new NotImplementedException();
    }

    public void StopTween()
    {
        throw new NotImplementedException();
    }

    public void SetPointLock(bool arg0 = false)
    {
        throw new NotImplementedException();
    }

    public void PlayTween()
    {
        throw new NotImplementedException();
    }

    public void RemoveEffect()
    {
        throw new NotImplementedException();
    }

    public void Init(DlgWingRefinement owner, int index)
    {
        throw new NotImplementedException();
    }
}
