/*
 * Carries four ints in a fixed order: iswin, last_high_rank, defender_rank and bind_cash. iswin
 * travels as an int, not a bool, and is read back with unmarshal_int.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 241.
/// </summary>
public class UEGSS2CPvpladderChallengeAward : UEGSCmd
{
    public int iswin;
    public int last_high_rank;
    public int defender_rank;
    public int bind_cash;

    public UEGSS2CPvpladderChallengeAward() : base(241) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(iswin);
        os.marshal(last_high_rank);
        os.marshal(defender_rank);
        os.marshal(bind_cash);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        // Reads the four ints in Marshal's order; since they share one type, a mismatch would not
        // fail but would shift values between fields.
        base.UnMarshal(os);
        iswin = os.unmarshal_int();
        last_high_rank = os.unmarshal_int();
        defender_rank = os.unmarshal_int();
        bind_cash = os.unmarshal_int();
    }
}
