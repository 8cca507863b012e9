using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgItemHoverLink: the members the code calls on it.
/// </summary>
public class DlgItemHoverLink : DlgChild
{
}
