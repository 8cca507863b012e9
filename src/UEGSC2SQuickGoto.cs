/*
 * Packs command 101: a bool, two ints and a position, appended in that order after the base data.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 101.
/// </summary>
public class UEGSC2SQuickGoto : UEGSCmd
{
    public bool use_item;
    public int instance_id;
    public int line_id;
    public Vector3 pos;

    public UEGSC2SQuickGoto() : base(101) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(use_item);
        os.marshal(instance_id);
        os.marshal(line_id);
        // UEGSCmdCodec.WriteVector3 sends the position as three floats, x then y then z, after
        // line_id.
        UEGSCmdCodec.WriteVector3(os, pos);
        return os;
    }
}
