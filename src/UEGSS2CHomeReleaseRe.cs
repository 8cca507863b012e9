/*
 * Carries two ints, releaseType and then result. Both methods use that order after the base
 * content. Swapping the order on only one side would decode without error but exchange the two
 * values.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 310.
/// </summary>
public class UEGSS2CHomeReleaseRe : UEGSCmd
{
    public int releaseType;
    public int result;

    public UEGSS2CHomeReleaseRe() : base(310) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(releaseType);
        os.marshal(result);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        releaseType = os.unmarshal_int();
        result = os.unmarshal_int();
    }
}
