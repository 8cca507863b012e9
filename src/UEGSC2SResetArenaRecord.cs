using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 76. Its fields are the arguments of its UEC2SCmd sender, in that order.
/// </summary>
public class UEGSC2SResetArenaRecord : UEGSCmd
{

    public UEGSC2SResetArenaRecord() : base(76) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        return os;
    }
}
