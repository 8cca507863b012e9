using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 136. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SSelectWedding : UEGSCmd
{
    public UEGSC2SSelectWedding() : base(136) { }
}
