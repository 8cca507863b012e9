using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 231. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SReportClientInfo : UEGSCmd
{
    public UEGSC2SReportClientInfo() : base(231) { }
}
