using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgHorcruxHelp: the members the code calls on it.
/// </summary>
public class DlgHorcruxHelp : DlgPanel
{
}
