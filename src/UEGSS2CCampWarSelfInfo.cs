/*
 * Carries command 283's camp_index as a single int. Marshal writes it after the base contents, and
 * UnMarshal reads it straight after base.UnMarshal.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 283.
/// </summary>
public class UEGSS2CCampWarSelfInfo : UEGSCmd
{
    public int camp_index;

    public UEGSS2CCampWarSelfInfo() : base(283) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(camp_index);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        camp_index = os.unmarshal_int();
    }
}
