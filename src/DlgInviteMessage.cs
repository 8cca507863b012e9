using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgInviteMessage: the members the code calls on it.
/// </summary>
public class DlgInviteMessage : DlgPanel
{
}
