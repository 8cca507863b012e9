/*
 * Carries three ints, speed, mount_speed and fly_speed, after the command base; Marshal and
 * UnMarshal use the same order, so a field added to one must be added at the same place in the
 * other.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 67.
/// </summary>
public class UEGSS2CUpdateSelfSpeed : UEGSCmd
{
    public int speed;
    public int mount_speed;
    public int fly_speed;

    public UEGSS2CUpdateSelfSpeed() : base(67) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(speed);
        os.marshal(mount_speed);
        os.marshal(fly_speed);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        speed = os.unmarshal_int();
        mount_speed = os.unmarshal_int();
        fly_speed = os.unmarshal_int();
    }
}
