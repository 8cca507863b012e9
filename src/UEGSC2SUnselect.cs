using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 3. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SUnselect : UEGSCmd
{
    public UEGSC2SUnselect() : base(3) { }
}
