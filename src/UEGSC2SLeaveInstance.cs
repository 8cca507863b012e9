using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 41. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SLeaveInstance : UEGSCmd
{
    public UEGSC2SLeaveInstance() : base(41) { }
}
