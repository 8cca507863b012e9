/*
 * Carries a single unsigned int result. It is written with the uint overload of marshal and read
 * back with unmarshal_uint right after the base fields.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 321.
/// </summary>
public class UEGSS2CHomeIndoorUpdateRe : UEGSCmd
{
    public uint result;

    public UEGSS2CHomeIndoorUpdateRe() : base(321) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(result);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        result = os.unmarshal_uint();
    }
}
