/*
 * Carries a long idPlayer followed by an int sReviveType; both methods handle the fields in this
 * order after the base step, and a new field must go at the same position in each.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 24.
/// </summary>
public class UEGSS2CPlayerRevive : UEGSCmd
{
    public long idPlayer;
    public int sReviveType;

    public UEGSS2CPlayerRevive() : base(24) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(idPlayer);
        os.marshal(sReviveType);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        idPlayer = os.unmarshal_long();
        sReviveType = os.unmarshal_int();
    }
}
