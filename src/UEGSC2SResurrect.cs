using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 56. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SResurrect : UEGSCmd
{
    public UEGSC2SResurrect() : base(56) { }
}
