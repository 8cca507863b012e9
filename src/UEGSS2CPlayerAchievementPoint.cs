/*
 * Carries command 137 as the long playerID followed by the int achievementPoint, after the base
 * class's part. UnMarshal reads a long and then an int, so Marshal must keep the two fields in
 * this order.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 137.
/// </summary>
public class UEGSS2CPlayerAchievementPoint : UEGSCmd
{
    public long playerID;
    public int achievementPoint;

    public UEGSS2CPlayerAchievementPoint() : base(137) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(playerID);
        os.marshal(achievementPoint);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        playerID = os.unmarshal_long();
        achievementPoint = os.unmarshal_int();
    }
}
