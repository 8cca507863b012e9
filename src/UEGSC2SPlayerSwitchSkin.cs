using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 68: wear the unlocked skin skin_id.
/// </summary>
public class UEGSC2SPlayerSwitchSkin : UEGSCmd
{
    public uint skin_id;

    public UEGSC2SPlayerSwitchSkin() : base(68) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(skin_id);
        return os;
    }
}
