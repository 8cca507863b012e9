/*
 * Carries command 58's single 64-bit hostStateFlag, written and read as an unsigned long right
 * after the base command data; its bits are not interpreted here.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 58.
/// </summary>
public class UEGSS2CHostNotifySeal : UEGSCmd
{
    public ulong hostStateFlag;

    public UEGSS2CHostNotifySeal() : base(58) { }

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
