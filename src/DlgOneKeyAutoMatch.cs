using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgOneKeyAutoMatch: the members the code calls on it.
/// </summary>
public class DlgOneKeyAutoMatch : DlgPanel
{
}
