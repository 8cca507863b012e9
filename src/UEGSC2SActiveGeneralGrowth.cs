/*
 * Builds game command 242 from storage_id, cultivate_id and the active flag, written in that order
 * after what the base Marshal writes; the reader takes them in the same order.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 242.
/// </summary>
public class UEGSC2SActiveGeneralGrowth : UEGSCmd
{
    public int storage_id;
    public int cultivate_id;
    public bool active;

    public UEGSC2SActiveGeneralGrowth() : base(242) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(storage_id);
        os.marshal(cultivate_id);
        os.marshal(active);
        return os;
    }
}
