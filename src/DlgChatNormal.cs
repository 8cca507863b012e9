using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgChatNormal: the members the code calls on it.
/// </summary>
public class DlgChatNormal : DlgPanel
{
    public void SelectPlayer(object playerID)
    {
        throw new NotImplementedException();
    }
}
