/*
 * Carries a long playerID followed by an int curEffectLV; Marshal appends them to the stream
 * base.Marshal returns and UnMarshal reads them back in the same order after base.UnMarshal.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 151.
/// </summary>
public class UEGSS2CPlayerSwitchEffectLVLRe : UEGSCmd
{
    public long playerID;
    public int curEffectLV;

    public UEGSS2CPlayerSwitchEffectLVLRe() : base(151) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(playerID);
        os.marshal(curEffectLV);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        playerID = os.unmarshal_long();
        curEffectLV = os.unmarshal_int();
    }
}
