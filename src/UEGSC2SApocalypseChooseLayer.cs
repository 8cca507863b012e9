using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 237. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SApocalypseChooseLayer : UEGSCmd
{
    public UEGSC2SApocalypseChooseLayer() : base(237) { }
}
