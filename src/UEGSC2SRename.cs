using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 57. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SRename : UEGSCmd
{
    public UEGSC2SRename() : base(57) { }
}
