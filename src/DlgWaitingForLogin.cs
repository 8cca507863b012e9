using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgWaitingForLogin: the members the code calls on it.
/// </summary>
public class DlgWaitingForLogin : DlgPanel
{
}
