/*
 * Carries command 73 as seven int fields followed by a content byte block. They are appended after
 * the output of base.Marshal and read back in the same order after base.UnMarshal.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 73.
/// </summary>
public class UEGSS2CSelfItemInfo : UEGSCmd
{
    public int effectLvl;
    public int where;
    public int tid;
    public int index;
    public int expire_date;
    public int count;
    public int state;
    public byte[] content;

    public UEGSS2CSelfItemInfo() : base(73) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(effectLvl);
        os.marshal(where);
        os.marshal(tid);
        os.marshal(index);
        os.marshal(expire_date);
        os.marshal(count);
        os.marshal(state);
        // content is written last through UEGSCmdCodec, so any new int field must go before this
        // call in Marshal and before ReadBytes in UnMarshal to keep both sides aligned.
        UEGSCmdCodec.WriteBytes(os, content);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        effectLvl = os.unmarshal_int();
        where = os.unmarshal_int();
        tid = os.unmarshal_int();
        index = os.unmarshal_int();
        expire_date = os.unmarshal_int();
        count = os.unmarshal_int();
        state = os.unmarshal_int();
        content = UEGSCmdCodec.ReadBytes(os);
    }
}
