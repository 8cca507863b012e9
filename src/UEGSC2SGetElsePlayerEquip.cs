using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 30. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SGetElsePlayerEquip : UEGSCmd
{
    public UEGSC2SGetElsePlayerEquip() : base(30) { }
}
