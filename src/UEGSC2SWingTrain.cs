using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 119. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SWingTrain : UEGSCmd
{
    public UEGSC2SWingTrain() : base(119) { }
}
