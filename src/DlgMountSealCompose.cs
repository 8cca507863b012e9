using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgMountSealCompose: the members the code calls on it.
/// </summary>
public class DlgMountSealCompose : DlgPanel
{
}
