using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgChatMain: the members the code calls on it.
/// </summary>
public class DlgChatMain : DlgPanel
{
    public void SelectMailTab()
    {
        throw new NotImplementedException();
    }

    public static void ChatWithFriend(long roleid)
    {
        throw new NotImplementedException();
    }

    public void SelectFriendTab(bool arg0)
    {
        throw new NotImplementedException();
    }

    public void ShowMailList()
    {
        throw new NotImplementedException();
    }

    public void SelectUserChannel(object arg0)
    {
        throw new NotImplementedException();
    }
}
