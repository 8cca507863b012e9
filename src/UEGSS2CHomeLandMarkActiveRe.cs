/*
 * Carries one int result. Marshal appends it after the base stream content, and UnMarshal reads it
 * from the same position.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 322.
/// </summary>
public class UEGSS2CHomeLandMarkActiveRe : UEGSCmd
{
    public int result;

    public UEGSS2CHomeLandMarkActiveRe() : base(322) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(result);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        result = os.unmarshal_int();
    }
}
