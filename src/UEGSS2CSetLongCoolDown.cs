/*
 * Carries command 253 as an int id, then two ushorts, then an int timestamp.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 253.
/// </summary>
public class UEGSS2CSetLongCoolDown : UEGSCmd
{
    public int id;
    public ushort cd_type;
    public ushort limit_count;
    public int timestamp;

    public UEGSS2CSetLongCoolDown() : base(253) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(id);
        os.marshal(cd_type);
        os.marshal(limit_count);
        os.marshal(timestamp);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        id = os.unmarshal_int();
        // The two ushort fields are read with unmarshal_ushort to mirror the ushort overloads that
        // Marshal uses; a mismatch would misplace timestamp.
        cd_type = os.unmarshal_ushort();
        limit_count = os.unmarshal_ushort();
        timestamp = os.unmarshal_int();
    }
}
