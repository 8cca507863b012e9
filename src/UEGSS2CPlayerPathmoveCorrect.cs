/*
 * Carries a long pid and three ints, path_tid, path_segment and time_acc, in that fixed order in
 * both methods.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 99.
/// </summary>
public class UEGSS2CPlayerPathmoveCorrect : UEGSCmd
{
    public long pid;
    public int path_tid;
    public int path_segment;
    public int time_acc;

    public UEGSS2CPlayerPathmoveCorrect() : base(99) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(pid);
        os.marshal(path_tid);
        os.marshal(path_segment);
        os.marshal(time_acc);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        // base.UnMarshal runs first so the stream sits past the base part before pid is read;
        // Marshal likewise appends to the stream base.Marshal returns.
        base.UnMarshal(os);
        pid = os.unmarshal_long();
        path_tid = os.unmarshal_int();
        path_segment = os.unmarshal_int();
        time_acc = os.unmarshal_int();
    }
}
