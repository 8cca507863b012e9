/*
 * Carries command 258 as two ints, switch_tid then tid, after the base class's part. Marshal and
 * UnMarshal must list them in one order, since the reader matches fields only by position.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 258.
/// </summary>
public class UEGSS2CMountUnlock : UEGSCmd
{
    public int switch_tid;
    public int tid;

    public UEGSS2CMountUnlock() : base(258) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(switch_tid);
        os.marshal(tid);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        switch_tid = os.unmarshal_int();
        tid = os.unmarshal_int();
    }
}
