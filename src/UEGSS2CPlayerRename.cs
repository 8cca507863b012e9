/*
 * Carries a long playerID followed by the string newName, in that order in both methods.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 128.
/// </summary>
public class UEGSS2CPlayerRename : UEGSCmd
{
    public long playerID;
    public string newName;

    public UEGSS2CPlayerRename() : base(128) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(playerID);
        // The name goes through UEGSCmdCodec.WriteString here and comes back through ReadString in
        // UnMarshal, so that pair must stay matched.
        UEGSCmdCodec.WriteString(os, newName);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        playerID = os.unmarshal_long();
        newName = UEGSCmdCodec.ReadString(os);
    }
}
