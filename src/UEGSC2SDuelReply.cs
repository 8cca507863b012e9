/*
 * Sends game command 90: the long who, then the bool agree, in that order after the base output.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 90.
/// </summary>
public class UEGSC2SDuelReply : UEGSCmd
{
    public long who;
    public bool agree;

    public UEGSC2SDuelReply() : base(90) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(who);
        os.marshal(agree);
        return os;
    }
}
