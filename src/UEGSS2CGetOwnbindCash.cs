/*
 * Carries one int, bind_cash. Marshal appends it after the base stream content, and UnMarshal
 * reads it back from the same position.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 220.
/// </summary>
public class UEGSS2CGetOwnbindCash : UEGSCmd
{
    public int bind_cash;

    public UEGSS2CGetOwnbindCash() : base(220) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(bind_cash);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        bind_cash = os.unmarshal_int();
    }
}
