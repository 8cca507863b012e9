using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 87. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SReleaseSacrificeHelpInfo : UEGSCmd
{
    public UEGSC2SReleaseSacrificeHelpInfo() : base(87) { }
}
