/*
 * Carries command 77 as seven ints, from tid through where, after the base class's part. This
 * layout matches command 79 field for field. Marshal and UnMarshal read and write by position
 * only, so a new field has to go in at the same place in both.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 77.
/// </summary>
public class UEGSS2CObtainItem : UEGSCmd
{
    public int tid;
    public int expire_date;
    public int bind;
    public int amount;
    public int index;
    public int slot_amount;
    public int where;

    public UEGSS2CObtainItem() : base(77) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(tid);
        os.marshal(expire_date);
        os.marshal(bind);
        os.marshal(amount);
        os.marshal(index);
        os.marshal(slot_amount);
        os.marshal(where);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        tid = os.unmarshal_int();
        expire_date = os.unmarshal_int();
        bind = os.unmarshal_int();
        amount = os.unmarshal_int();
        index = os.unmarshal_int();
        slot_amount = os.unmarshal_int();
        where = os.unmarshal_int();
    }
}
