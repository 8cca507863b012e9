using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgSkinHelp: the members the code calls on it.
/// </summary>
public class DlgSkinHelp : DlgPanel
{
}
