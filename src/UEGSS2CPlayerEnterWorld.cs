/*
 * Has the same body as command 7: one shared player record, appended after the base fields through
 * the record's own serializers.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 12.
/// </summary>
public class UEGSS2CPlayerEnterWorld : UEGSCmd
{
    public UEGSS2CPlayerInfo.INFO playerInfo;

    public UEGSS2CPlayerEnterWorld() : base(12) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        playerInfo.Marshal(os);
        return os;
    }

    /// <summary>
    /// A fresh record is allocated before reading, so any earlier playerInfo object is replaced
    /// rather than overwritten in place.
    /// </summary>
    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        playerInfo = new UEGSS2CPlayerInfo.INFO();
        playerInfo.UnMarshal(os);
    }
}
