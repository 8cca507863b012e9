using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 17. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SMoveMultiItem : UEGSCmd
{
    public UEGSC2SMoveMultiItem() : base(17) { }
}
