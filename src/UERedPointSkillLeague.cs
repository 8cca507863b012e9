using System;
using System.Collections.Generic;
using UnityEngine;

public class UERedPointSkillLeague : UERedPointBase
{
    public override bool CanShow()
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// No button carries this dot, so the refresh never asks for it.
    /// </summary>
    protected override void SetRedPointBtns()
    {
    }
}
