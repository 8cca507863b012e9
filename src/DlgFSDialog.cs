using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgFSDialog: the members the code calls on it.
/// </summary>
public class DlgFSDialog : DlgPanel
{
}
