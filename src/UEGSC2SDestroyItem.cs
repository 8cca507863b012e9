using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 23. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SDestroyItem : UEGSCmd
{
    public UEGSC2SDestroyItem() : base(23) { }
}
