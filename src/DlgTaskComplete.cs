using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgTaskComplete: the members the code calls on it.
/// </summary>
public class DlgTaskComplete : DlgPanel
{
    public void ShowTaskComplte(object taskId)
    {
        throw new NotImplementedException();
    }
}
