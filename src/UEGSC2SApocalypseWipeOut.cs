using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 241. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SApocalypseWipeOut : UEGSCmd
{
    public UEGSC2SApocalypseWipeOut() : base(241) { }
}
