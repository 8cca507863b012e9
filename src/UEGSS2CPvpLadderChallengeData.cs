/*
 * Carries three ints, challenge_avaible, charge_count and challenge_count, appended after
 * base.Marshal's output and read back in that order.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 238.
/// </summary>
public class UEGSS2CPvpLadderChallengeData : UEGSCmd
{
    public int challenge_avaible;
    public int charge_count;
    public int challenge_count;

    public UEGSS2CPvpLadderChallengeData() : base(238) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(challenge_avaible);
        os.marshal(charge_count);
        os.marshal(challenge_count);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        // All three fields are ints, so a reordering on one side alone would still decode and just
        // move values between fields.
        base.UnMarshal(os);
        challenge_avaible = os.unmarshal_int();
        charge_count = os.unmarshal_int();
        challenge_count = os.unmarshal_int();
    }
}
