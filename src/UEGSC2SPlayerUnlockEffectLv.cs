/*
 * Packs command 69: base.Marshal() starts the stream, then the int level is appended as its only
 * payload.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 69.
/// </summary>
public class UEGSC2SPlayerUnlockEffectLv : UEGSCmd
{
    public int level;

    public UEGSC2SPlayerUnlockEffectLv() : base(69) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        // level is sent as given; Marshal does not check its range.
        os.marshal(level);
        return os;
    }
}
