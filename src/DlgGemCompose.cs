using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgGemCompose: the members the code calls on it.
/// </summary>
public class DlgGemCompose : DlgPanel
{
    public void ComposeResult()
    {
        throw new NotImplementedException();
    }
}
