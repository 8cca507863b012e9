/*
 * Carries one unsigned 64-bit state flag value. Marshal appends it after the base content, and
 * UnMarshal reads it back with unmarshal_ulong from the same position.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 59.
/// </summary>
public class UEGSS2CHostDispelSeal : UEGSCmd
{
    public ulong hostStateFlag;

    public UEGSS2CHostDispelSeal() : base(59) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(hostStateFlag);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        hostStateFlag = os.unmarshal_ulong();
    }
}
