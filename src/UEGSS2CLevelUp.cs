/*
 * Carries command 33's long idPlayer and int LV, in that order.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 33.
/// </summary>
public class UEGSS2CLevelUp : UEGSCmd
{
    public long idPlayer;
    public int LV;

    public UEGSS2CLevelUp() : base(33) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(idPlayer);
        os.marshal(LV);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        // The long must be read before the int, matching the order Marshal writes them.
        idPlayer = os.unmarshal_long();
        LV = os.unmarshal_int();
    }
}
