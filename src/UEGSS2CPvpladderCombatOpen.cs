/*
 * Carries one int, open_duration, written after base.Marshal's output and read back right after
 * base.UnMarshal; it is the message's only field.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 240.
/// </summary>
public class UEGSS2CPvpladderCombatOpen : UEGSCmd
{
    public int open_duration;

    public UEGSS2CPvpladderCombatOpen() : base(240) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(open_duration);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        open_duration = os.unmarshal_int();
    }
}
