/*
 * Packs command 54 with one uint, instance_id, after the base command data.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 54.
/// </summary>
public class UEGSC2SResetInstanceTimes : UEGSCmd
{
    public uint instance_id;

    public UEGSC2SResetInstanceTimes() : base(54) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        // instance_id is the sole payload value.
        os.marshal(instance_id);
        return os;
    }
}
