using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgLeagueSacrificeAssist: the members the code calls on it.
/// </summary>
public class DlgLeagueSacrificeAssist : DlgPanel
{
    public void SetHelpInfo(object target_rid, object sacrifice_tid, object token, object altar_id)
    {
        throw new NotImplementedException();
    }
}
