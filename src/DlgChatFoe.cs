using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgChatFoe: the members the code calls on it.
/// </summary>
public class DlgChatFoe : DlgPanel
{
    public void UpdateView()
    {
        throw new NotImplementedException();
    }
}
