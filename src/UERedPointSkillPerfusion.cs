using System;
using System.Collections.Generic;
using UnityEngine;

public class UERedPointSkillPerfusion : UERedPointBase
{
    public override bool CanShow()
    {
        throw new NotImplementedException();
    }

    protected override void SetRedPointBtns()
    {
        throw new NotImplementedException();
    }
}
