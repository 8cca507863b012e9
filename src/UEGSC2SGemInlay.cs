using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 77. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SGemInlay : UEGSCmd
{
    public UEGSC2SGemInlay() : base(77) { }
}
