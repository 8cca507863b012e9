using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 133. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SBindItem : UEGSCmd
{
    public UEGSC2SBindItem() : base(133) { }
}
