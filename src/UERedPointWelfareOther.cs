using System;
using System.Collections.Generic;
using UnityEngine;

public class UERedPointWelfareOther : UERedPointBase
{
    public override bool CanShow()
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// No button carries this dot until its rule (CanShow) is written, so the refresh never asks
    /// for it.
    /// </summary>
    protected override void SetRedPointBtns()
    {
    }
}
