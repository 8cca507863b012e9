using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 230. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SMilitaryMedalDecompose : UEGSCmd
{
    public UEGSC2SMilitaryMedalDecompose() : base(230) { }
}
