using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 188. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CRandomStoreData : UEGSCmd
{
    public UEGSS2CRandomStoreData() : base(188) { }
}
