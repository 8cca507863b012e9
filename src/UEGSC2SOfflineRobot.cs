using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 91. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SOfflineRobot : UEGSCmd
{
    public UEGSC2SOfflineRobot() : base(91) { }
}
