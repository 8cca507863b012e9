/*
 * Carries one bool, froce_attack, written with the bool marshal overload and read back with
 * unmarshal_boolean after the base step; Marshal and UnMarshal must keep that pairing.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 236.
/// </summary>
public class UEGSS2CPlayerSetForceAttackRe : UEGSCmd
{
    public bool froce_attack;

    public UEGSS2CPlayerSetForceAttackRe() : base(236) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(froce_attack);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        froce_attack = os.unmarshal_boolean();
    }
}
