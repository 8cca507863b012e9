using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 40. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SCreateInstance : UEGSCmd
{
    public UEGSC2SCreateInstance() : base(40) { }
}
