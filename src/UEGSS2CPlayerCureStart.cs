/*
 * Names a doctor and a dying player by long id and adds use_time_in_sec as an int, all serialized
 * in that order after the base command fields.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 200.
/// </summary>
public class UEGSS2CPlayerCureStart : UEGSCmd
{
    public long idDoctor;
    public long idDyingPlayer;
    public int use_time_in_sec;

    public UEGSS2CPlayerCureStart() : base(200) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(idDoctor);
        os.marshal(idDyingPlayer);
        os.marshal(use_time_in_sec);
        return os;
    }

    /// <summary>
    /// Reads must follow the Marshal order exactly. Both ids are longs, so swapping them would
    /// still decode without error, but with the two roles reversed.
    /// </summary>
    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        idDoctor = os.unmarshal_long();
        idDyingPlayer = os.unmarshal_long();
        use_time_in_sec = os.unmarshal_int();
    }
}
