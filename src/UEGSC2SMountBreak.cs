using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 109. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SMountBreak : UEGSCmd
{
    public UEGSC2SMountBreak() : base(109) { }
}
