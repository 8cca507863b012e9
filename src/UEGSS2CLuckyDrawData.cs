using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 145: the free draws the host has left (UELotteryMan's counts):
/// of the lottery, of the lucky lottery and of the mount lottery.
/// </summary>
public class UEGSS2CLuckyDrawData : UEGSCmd
{
    public int free_lottery_times;
    public int free_lucky_times;
    public int free_mount_times;

    public UEGSS2CLuckyDrawData() : base(145) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(free_lottery_times);
        os.marshal(free_lucky_times);
        os.marshal(free_mount_times);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        free_lottery_times = os.unmarshal_int();
        free_lucky_times = os.unmarshal_int();
        free_mount_times = os.unmarshal_int();
    }
}
