using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgServantMain: the members the code calls on it.
/// </summary>
public class DlgServantMain : DlgPanel
{
}
