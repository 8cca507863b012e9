/*
 * Sends game command 49 with one long, role_id, written after the base output.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 49.
/// </summary>
public class UEGSC2SGetPlayerEquipDetail : UEGSCmd
{
    public long role_id;

    public UEGSC2SGetPlayerEquipDetail() : base(49) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(role_id);
        return os;
    }
}
