using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 165. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CLEAGUE_FREEWAR_SELF : UEGSCmd
{
    public UEGSS2CLEAGUE_FREEWAR_SELF() : base(165) { }
}
