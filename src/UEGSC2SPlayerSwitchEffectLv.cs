/*
 * Packs command 70 with one payload value, the int level, written after the data base.Marshal()
 * puts first.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 70.
/// </summary>
public class UEGSC2SPlayerSwitchEffectLv : UEGSCmd
{
    public int level;

    public UEGSC2SPlayerSwitchEffectLv() : base(70) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        // The base part is written first and level is appended after it.
        os.marshal(level);
        return os;
    }
}
