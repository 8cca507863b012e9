using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 102. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SPlayerFeedServant : UEGSCmd
{
    public UEGSC2SPlayerFeedServant() : base(102) { }
}
