using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 24. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SComposeEquip : UEGSCmd
{
    public UEGSC2SComposeEquip() : base(24) { }
}
