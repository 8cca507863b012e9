/*
 * Packs command 103 with a single ushort, shape_tid, appended after the base command data.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 103.
/// </summary>
public class UEGSC2SPlayerUnlockServantShape : UEGSCmd
{
    public ushort shape_tid;

    public UEGSC2SPlayerUnlockServantShape() : base(103) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        // The value goes out with the field's declared type, ushort.
        os.marshal(shape_tid);
        return os;
    }
}
