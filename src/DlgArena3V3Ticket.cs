using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgArena3V3Ticket: the members the code calls on it.
/// </summary>
public class DlgArena3V3Ticket : DlgPanel
{
}
