/*
 * Carries command 170 as the long who followed by the int heal_life, after the base class's part.
 * Both methods must keep the long first, since the reader takes fields purely by position.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 170.
/// </summary>
public class UEGSS2CNotifyHealer : UEGSCmd
{
    public long who;
    public int heal_life;

    public UEGSS2CNotifyHealer() : base(170) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(who);
        os.marshal(heal_life);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        who = os.unmarshal_long();
        heal_life = os.unmarshal_int();
    }
}
