using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgChatNormal: the members the code calls on it.
/// </summary>
public class DlgChatNormal : DlgPanel
{
    public void Init(UEFriendMan.ROLE_BASE roleBase)
    {
        throw new NotImplementedException();
    }

    public void SelectPlayer(long playerID)
    {
        throw new NotImplementedException();
    }
}
