using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgChatMail: the members the code calls on it.
/// </summary>
public class DlgChatMail : DlgPanel
{
    public void UpdateView()
    {
        throw new NotImplementedException();
    }
}
