/*
 * Carries command 169 as the long healer followed by the int heal_life. This is the same
 * long-then-int layout that command 170 uses for who and heal_life, and both sides read and write
 * by position.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 169.
/// </summary>
public class UEGSS2CPlayerBeHealed : UEGSCmd
{
    public long healer;
    public int heal_life;

    public UEGSS2CPlayerBeHealed() : base(169) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(healer);
        os.marshal(heal_life);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        healer = os.unmarshal_long();
        heal_life = os.unmarshal_int();
    }
}
