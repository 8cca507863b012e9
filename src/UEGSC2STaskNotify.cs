/*
 * Packs command 55 with a byte notify_type followed by a uint task_id.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 55.
/// </summary>
public class UEGSC2STaskNotify : UEGSCmd
{
    public byte notify_type;
    public uint task_id;

    public UEGSC2STaskNotify() : base(55) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        // The byte comes before task_id; reversing these lines changes the layout that is sent.
        os.marshal(notify_type);
        os.marshal(task_id);
        return os;
    }
}
