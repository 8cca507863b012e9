/*
 * Carries a killer id and an auto-revive flag. They are written as a long followed by a boolean
 * after the base content and read back in that same order.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 23.
/// </summary>
public class UEGSS2CHostDied : UEGSCmd
{
    public long idKiller;
    public bool autoRevive;

    public UEGSS2CHostDied() : base(23) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(idKiller);
        os.marshal(autoRevive);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        idKiller = os.unmarshal_long();
        autoRevive = os.unmarshal_boolean();
    }
}
