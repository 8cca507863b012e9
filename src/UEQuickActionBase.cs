using System;
using System.Collections.Generic;
using UnityEngine;

public class UEQuickActionBase
{
    public void SetContent(GameObject a0)
    {
        throw new NotImplementedException();
    }

    public UEQuickActionMan.ActionType type;
}
