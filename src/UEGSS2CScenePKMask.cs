/*
 * Carries a byte pk_mask followed by a uint owner_league_id; the byte uses unmarshal_byte and the
 * id unmarshal_uint, matching their types, in the order Marshal writes them.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 243.
/// </summary>
public class UEGSS2CScenePKMask : UEGSCmd
{
    public byte pk_mask;
    public uint owner_league_id;

    public UEGSS2CScenePKMask() : base(243) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(pk_mask);
        os.marshal(owner_league_id);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        pk_mask = os.unmarshal_byte();
        owner_league_id = os.unmarshal_uint();
    }
}
