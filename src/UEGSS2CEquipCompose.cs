/*
 * Reports an int result and an unsigned equipment template id. The id is written and read as a
 * uint, so it stays non-negative across the full 32-bit range.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 147.
/// </summary>
public class UEGSS2CEquipCompose : UEGSCmd
{
    public int result;
    public uint equip_tid;

    public UEGSS2CEquipCompose() : base(147) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(result);
        os.marshal(equip_tid);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        result = os.unmarshal_int();
        equip_tid = os.unmarshal_uint();
    }
}
