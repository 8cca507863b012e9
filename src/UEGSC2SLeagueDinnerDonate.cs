using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 124. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SLeagueDinnerDonate : UEGSCmd
{
    public UEGSC2SLeagueDinnerDonate() : base(124) { }
}
