/*
 * Sends game command 40 with a single int, instance_id, written after the base output.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 40.
/// </summary>
public class UEGSC2SCreateInstance : UEGSCmd
{
    public int instance_id;

    public UEGSC2SCreateInstance() : base(40) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(instance_id);
        return os;
    }
}
