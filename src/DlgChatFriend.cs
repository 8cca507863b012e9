using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgChatFriend: the members the code calls on it.
/// </summary>
public class DlgChatFriend : DlgPanel
{
    public void UpdateView()
    {
        throw new NotImplementedException();
    }
}
