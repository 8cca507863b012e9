/*
 * Carries command 216 as a length-prefixed array of SUMMON_INFO entries, each serialized by that
 * type's own methods.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 216: the servants placed in (or, with location -1, recalled from) the summon slots.
/// </summary>
public class UEGSS2CServantSummonRe : UEGSCmd
{
    public UEGSC2SSummonServant.SUMMON_INFO[] summons = new UEGSC2SSummonServant.SUMMON_INFO[0];

    public UEGSS2CServantSummonRe() : base(216) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(summons.Length);
        for (int i = 0; i < summons.Length; i++)
            summons[i].Marshal(os);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        // UnMarshal allocates a new array of the length it reads and constructs each entry before
        // reading it; a length of 0 leaves an empty array.
        summons = new UEGSC2SSummonServant.SUMMON_INFO[os.unmarshal_int()];
        for (int i = 0; i < summons.Length; i++)
        {
            summons[i] = new UEGSC2SSummonServant.SUMMON_INFO();
            summons[i].UnMarshal(os);
        }
    }
}
