using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 126. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SSendFlowers : UEGSCmd
{
    public UEGSC2SSendFlowers() : base(126) { }
}
