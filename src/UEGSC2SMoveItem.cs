using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 15. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SMoveItem : UEGSCmd
{
    public UEGSC2SMoveItem() : base(15) { }
}
