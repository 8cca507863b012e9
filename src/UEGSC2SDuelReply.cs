using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 90. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SDuelReply : UEGSCmd
{
    public UEGSC2SDuelReply() : base(90) { }
}
