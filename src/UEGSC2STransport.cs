/*
 * Packs command 37 with two ints, scene_id and then param, after the base data.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 37.
/// </summary>
public class UEGSC2STransport : UEGSCmd
{
    public int scene_id;
    public int param;

    public UEGSC2STransport() : base(37) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        // param is written unchanged after scene_id; Marshal gives it no meaning of its own.
        os.marshal(scene_id);
        os.marshal(param);
        return os;
    }
}
