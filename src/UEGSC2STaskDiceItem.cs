using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 232. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2STaskDiceItem : UEGSCmd
{
    public UEGSC2STaskDiceItem() : base(232) { }
}
