using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 33. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SGetExtProp : UEGSCmd
{
    public UEGSC2SGetExtProp() : base(33) { }
}
