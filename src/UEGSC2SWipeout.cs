using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 46. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SWipeout : UEGSCmd
{
    public UEGSC2SWipeout() : base(46) { }
}
