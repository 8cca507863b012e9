/*
 * Packs command 56 with the int type as its only payload after the base data.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 56.
/// </summary>
public class UEGSC2SResurrect : UEGSCmd
{
    public int type;

    public UEGSC2SResurrect() : base(56) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        // type is sent unchecked; any int value is written.
        os.marshal(type);
        return os;
    }
}
