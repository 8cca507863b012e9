/*
 * Builds game command 129, whose body is only shape_tid, an int written after what the base
 * Marshal writes.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 129.
/// </summary>
public class UEGSC2SActiveServantSkill : UEGSCmd
{
    public int shape_tid;

    public UEGSC2SActiveServantSkill() : base(129) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(shape_tid);
        return os;
    }
}
