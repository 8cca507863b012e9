/*
 * Carries one int, maxActiveEffectLV, appended after base.Marshal's output and read back right
 * after base.UnMarshal, so it is the only field after the base part.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 150.
/// </summary>
public class UEGSS2CPlayerUnlockEffectLVLRe : UEGSCmd
{
    public int maxActiveEffectLV;

    public UEGSS2CPlayerUnlockEffectLVLRe() : base(150) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(maxActiveEffectLV);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        maxActiveEffectLV = os.unmarshal_int();
    }
}
