using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 32. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SGatherMatter : UEGSCmd
{
    public UEGSC2SGatherMatter() : base(32) { }
}
