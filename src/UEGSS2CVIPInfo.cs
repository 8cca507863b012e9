/*
 * Carries the byte viplevel followed by two ints, cash_add and vip_gift_received; viplevel is read
 * back with unmarshal_byte to match its byte type, so changing the field's type changes the
 * layout.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 223.
/// </summary>
public class UEGSS2CVIPInfo : UEGSCmd
{
    public byte viplevel;
    public int cash_add;
    public int vip_gift_received;

    public UEGSS2CVIPInfo() : base(223) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(viplevel);
        os.marshal(cash_add);
        os.marshal(vip_gift_received);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        viplevel = os.unmarshal_byte();
        cash_add = os.unmarshal_int();
        vip_gift_received = os.unmarshal_int();
    }
}
