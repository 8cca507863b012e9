using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgSystemMail: the members the code calls on it.
/// </summary>
public class DlgSystemMail : DlgPanel
{
}
