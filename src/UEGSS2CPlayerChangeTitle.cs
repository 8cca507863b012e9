/*
 * Encodes `who`, a long, then `title`, an int, after the base command fields. Marshal and
 * UnMarshal must keep that order, or every read after the first is misaligned.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 136.
/// </summary>
public class UEGSS2CPlayerChangeTitle : UEGSCmd
{
    public long who;
    public int title;

    public UEGSS2CPlayerChangeTitle() : base(136) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(who);
        os.marshal(title);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        who = os.unmarshal_long();
        title = os.unmarshal_int();
    }
}
