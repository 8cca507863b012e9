/*
 * Packs command 120 with one uint, wing_id, after the base data.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 120.
/// </summary>
public class UEGSC2SWingUpgrade : UEGSCmd
{
    public uint wing_id;

    public UEGSC2SWingUpgrade() : base(120) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        // The layout matches command 118; only the code passed to the base constructor tells the
        // two apart.
        os.marshal(wing_id);
        return os;
    }
}
