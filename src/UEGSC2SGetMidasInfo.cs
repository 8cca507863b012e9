using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 61. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SGetMidasInfo : UEGSCmd
{
    public UEGSC2SGetMidasInfo() : base(61) { }
}
