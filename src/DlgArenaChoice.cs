using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Activity list panel showing the PVP parent type.
/// </summary>
public class DlgArenaChoice : DlgActivityBase
{
    public override void OnInit()
    {
        // The parent type must be set before base.OnInit.
        mParentType = ACTIVITY_PARENT_TYPE.PVP;
        base.OnInit();
    }
}
