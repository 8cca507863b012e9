/*
 * Carries two ints, total_flowers and recv_flowers, then a sender_name string.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 260.
/// </summary>
public class UEGSS2CReceiveFlowers : UEGSCmd
{
    public int total_flowers;
    public int recv_flowers;
    public string sender_name;

    public UEGSS2CReceiveFlowers() : base(260) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(total_flowers);
        os.marshal(recv_flowers);
        // The name is last on the wire and uses UEGSCmdCodec.WriteString, matched by ReadString in
        // UnMarshal; any field added after it must also be read after ReadString.
        UEGSCmdCodec.WriteString(os, sender_name);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        total_flowers = os.unmarshal_int();
        recv_flowers = os.unmarshal_int();
        sender_name = UEGSCmdCodec.ReadString(os);
    }
}
