/*
 * Carries command 162's six int counters: status, the daily and weekly win and total counts, and
 * reset times. Marshal appends them to the base stream and UnMarshal reads them back in the same
 * fixed order. There are no counts or nested parts, so the payload after the header is always six
 * int values.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 162.
/// </summary>
public class UEGSS2CArenaInfo : UEGSCmd
{
    public int status;
    public int day_win_times;
    public int day_total_times;
    public int week_win_times;
    public int week_total_times;
    public int reset_times;

    public UEGSS2CArenaInfo() : base(162) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(status);
        os.marshal(day_win_times);
        os.marshal(day_total_times);
        os.marshal(week_win_times);
        os.marshal(week_total_times);
        os.marshal(reset_times);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        status = os.unmarshal_int();
        day_win_times = os.unmarshal_int();
        day_total_times = os.unmarshal_int();
        week_win_times = os.unmarshal_int();
        week_total_times = os.unmarshal_int();
        reset_times = os.unmarshal_int();
    }
}
