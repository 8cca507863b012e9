/*
 * Sends game command 36 with one bool, success, written after the base output.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 36.
/// </summary>
public class UEGSC2SPathMoveQTE : UEGSCmd
{
    public bool success;

    public UEGSC2SPathMoveQTE() : base(36) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(success);
        return os;
    }
}
