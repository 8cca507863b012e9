using System;
using System.Collections.Generic;
using UnityEngine;

public class DlgMarriageInfoEngagedSendInvite : DlgPanel
{
    public void RefreshFirstState()
    {
        throw new NotImplementedException();
    }
}
