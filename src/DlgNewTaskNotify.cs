using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgNewTaskNotify: the members the code calls on it.
/// </summary>
public class DlgNewTaskNotify : DlgPanel
{
    public void AddNewTask(uint arg0)
    {
        throw new NotImplementedException();
    }
}
