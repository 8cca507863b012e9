/*
 * Carries an int array reputation, prefixed by its length, followed by an int flag.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 138.
/// </summary>
public class UEGSS2CPlayerReputation : UEGSCmd
{
    public int[] reputation;
    public int flag;

    public UEGSS2CPlayerReputation() : base(138) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        // The count comes from the array itself, so count and elements cannot disagree; an empty
        // array writes 0 and reads back as an empty array, while a null array throws here.
        os.marshal(reputation.Length);
        for (int i = 0; i < reputation.Length; i++)
            os.marshal(reputation[i]);
        os.marshal(flag);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        // A negative length read from the stream makes this allocation throw OverflowException.
        reputation = new int[os.unmarshal_int()];
        for (int i = 0; i < reputation.Length; i++)
            reputation[i] = os.unmarshal_int();
        flag = os.unmarshal_int();
    }
}
