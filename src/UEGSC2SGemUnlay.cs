using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 78. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SGemUnlay : UEGSCmd
{
    public UEGSC2SGemUnlay() : base(78) { }
}
