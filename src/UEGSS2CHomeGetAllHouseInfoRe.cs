using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 304. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CHomeGetAllHouseInfoRe : UEGSCmd
{
    public UEGSS2CHomeGetAllHouseInfoRe() : base(304) { }
}
