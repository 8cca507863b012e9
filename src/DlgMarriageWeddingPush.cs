using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgMarriageWeddingPush: the members the code calls on it.
/// </summary>
public class DlgMarriageWeddingPush : DlgPanel
{
}
