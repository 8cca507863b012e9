using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 131. Its fields are the arguments of its UEC2SCmd sender, in that order.
/// </summary>
public class UEGSC2SGETBATTLEINFO : UEGSCmd
{

    public UEGSC2SGETBATTLEINFO() : base(131) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        return os;
    }
}
