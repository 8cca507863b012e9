using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 16: the object id went from the world where it stands (a mine
/// gathered empty fades out).
/// </summary>
public class UEGSS2CObjectDisappear : UEGSCmd
{
    public long id;

    public UEGSS2CObjectDisappear() : base(16) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(id);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        id = os.unmarshal_long();
    }
}
