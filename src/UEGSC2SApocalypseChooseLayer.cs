using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 237: the apocalypse maze floor the host goes to.
/// </summary>
public class UEGSC2SApocalypseChooseLayer : UEGSCmd
{
    public int layer;

    public UEGSC2SApocalypseChooseLayer() : base(237) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(layer);
        return os;
    }
}
