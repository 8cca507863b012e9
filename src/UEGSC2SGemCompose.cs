using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 79: compose one gem gem_id from its material gems of the bag
/// (UEGemComposeConf names the material).
/// </summary>
public class UEGSC2SGemCompose : UEGSCmd
{
    public int gem_id;

    public UEGSC2SGemCompose() : base(79) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(gem_id);
        return os;
    }
}
