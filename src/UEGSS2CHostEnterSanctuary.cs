/*
 * Carries one int, instancesId. Marshal appends it after the base stream content, and UnMarshal
 * reads it back from the same position.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 143.
/// </summary>
public class UEGSS2CHostEnterSanctuary : UEGSCmd
{
    public int instancesId;

    public UEGSS2CHostEnterSanctuary() : base(143) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(instancesId);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        instancesId = os.unmarshal_int();
    }
}
