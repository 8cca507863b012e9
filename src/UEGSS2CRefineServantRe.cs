using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 219. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CRefineServantRe : UEGSCmd
{
    public UEGSS2CRefineServantRe() : base(219) { }
}
