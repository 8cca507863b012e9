using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 128. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SResetPKValue : UEGSCmd
{
    public UEGSC2SResetPKValue() : base(128) { }
}
