using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 66. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SBindPlayerCancel : UEGSCmd
{
    public UEGSC2SBindPlayerCancel() : base(66) { }
}
