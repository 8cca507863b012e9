using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgMarriageInfoEngagedWeddingOpen: the members the code calls on it.
/// </summary>
public class DlgMarriageInfoEngagedWeddingOpen : DlgPanel
{
}
