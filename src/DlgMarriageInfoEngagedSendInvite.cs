using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgMarriageInfoEngagedSendInvite: the members the code calls on it.
/// </summary>
public class DlgMarriageInfoEngagedSendInvite : DlgPanel
{
    public void RefreshFirstState()
    {
        throw new NotImplementedException();
    }
}
