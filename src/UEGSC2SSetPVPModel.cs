using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 111. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SSetPVPModel : UEGSCmd
{
    public UEGSC2SSetPVPModel() : base(111) { }
}
