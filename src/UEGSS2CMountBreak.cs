using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 227: the state of a mount after it broke through to its next stage.
/// </summary>
public class UEGSS2CMountBreak : UEGSCmd
{
    public UEGSS2CMountInfo.MountData mount = new UEGSS2CMountInfo.MountData();

    public UEGSS2CMountBreak() : base(227) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        mount.Marshal(os);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        mount = new UEGSS2CMountInfo.MountData();
        mount.UnMarshal(os);
    }
}
