/*
 * Uses the same doctor and dying-player ids as command 200, with an int reason in place of the
 * duration, in the same three-field order.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 201.
/// </summary>
public class UEGSS2CPlayerCureStop : UEGSCmd
{
    public long idDoctor;
    public long idDyingPlayer;
    public int reason;

    public UEGSS2CPlayerCureStop() : base(201) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(idDoctor);
        os.marshal(idDyingPlayer);
        os.marshal(reason);
        return os;
    }

    /// <summary>
    /// `reason` sits in the slot that use_time_in_sec holds in command 200. The body alone
    /// therefore cannot tell a stop from a start; only the command code does.
    /// </summary>
    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        idDoctor = os.unmarshal_long();
        idDyingPlayer = os.unmarshal_long();
        reason = os.unmarshal_int();
    }
}
