/*
 * Packs command 111 with the int model as its single payload value.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 111.
/// </summary>
public class UEGSC2SSetPVPModel : UEGSCmd
{
    public int model;

    public UEGSC2SSetPVPModel() : base(111) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        // model is written as given, with no check on its range.
        os.marshal(model);
        return os;
    }
}
