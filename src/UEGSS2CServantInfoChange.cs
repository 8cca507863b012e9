/*
 * Wraps a single ServantInfo for command 212 and hands its whole layout to ServantInfo.Marshal and
 * UnMarshal. This command's wire format therefore changes whenever that nested type's format
 * changes.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 212: one servant's state after it changed.
/// </summary>
public class UEGSS2CServantInfoChange : UEGSCmd
{
    public UEGSS2CServantData.ServantInfo servant = new UEGSS2CServantData.ServantInfo();

    public UEGSS2CServantInfoChange() : base(212) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        servant.Marshal(os);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        servant = new UEGSS2CServantData.ServantInfo();
        servant.UnMarshal(os);
    }
}
