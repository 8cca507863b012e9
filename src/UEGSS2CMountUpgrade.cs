using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 226: the state of a mount after a star upgrade.
/// </summary>
public class UEGSS2CMountUpgrade : UEGSCmd
{
    public UEGSS2CMountInfo.MountData mount = new UEGSS2CMountInfo.MountData();

    public UEGSS2CMountUpgrade() : base(226) { }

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
