using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 138. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SSendInvitation : UEGSCmd
{
    public UEGSC2SSendInvitation() : base(138) { }
}
