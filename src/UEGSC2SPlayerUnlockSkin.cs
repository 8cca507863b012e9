using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 67: unlock the skin skin_id (its items are spent; the answer is UEGSS2CPlayerUnlockSkin).
/// </summary>
public class UEGSC2SPlayerUnlockSkin : UEGSCmd
{
    public uint skin_id;

    public UEGSC2SPlayerUnlockSkin() : base(67) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(skin_id);
        return os;
    }
}
