/*
 * Packs command 231, whose only payload is the int type, appended after the base command data.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 231.
/// </summary>
public class UEGSC2SReportClientInfo : UEGSCmd
{
    public int type;

    public UEGSC2SReportClientInfo() : base(231) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        // type is sent as given; Marshal does no range check on it.
        os.marshal(type);
        return os;
    }
}
