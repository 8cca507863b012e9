/*
 * Wraps one shared player record from the command-0 class. The record's own Marshal and UnMarshal
 * handle its fields directly after the base command fields.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 7.
/// </summary>
public class UEGSS2CPlayerEnterSlice : UEGSCmd
{
    public UEGSS2CPlayerInfo.INFO info;

    public UEGSS2CPlayerEnterSlice() : base(7) { }

    /// <summary>
    /// `info` must be set before this call, since it is dereferenced directly.
    /// </summary>
    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        info.Marshal(os);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        info = new UEGSS2CPlayerInfo.INFO();
        info.UnMarshal(os);
    }
}
