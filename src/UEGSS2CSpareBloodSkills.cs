/*
 * Carries command 262 as a single int field, data, written after the base header and read back
 * with unmarshal_int.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 262.
/// </summary>
public class UEGSS2CSpareBloodSkills : UEGSCmd
{
    public int data;

    public UEGSS2CSpareBloodSkills() : base(262) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(data);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        data = os.unmarshal_int();
    }
}
