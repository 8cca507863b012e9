/*
 * Decodes and encodes two counted lists in one message: per-instance daily times and
 * per-difficulty reset times. UnMarshal reads, after whatever base.UnMarshal consumes, count1 and
 * then that many InstTimesInfo records, then count2 and then that many ResetTimesInfo records.
 * Marshal writes the same sequence, so the two methods must change together.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 110.
/// </summary>
public class UEGSS2CPlayerInstanceTimesData : UEGSCmd
{
    public int count1;
    public InstTimesInfo[] InstTimes;
    public int count2;
    public ResetTimesInfo[] ResetTimes;

    public UEGSS2CPlayerInstanceTimesData() : base(110) { }

    /// <summary>
    /// One record of the first list: an unsigned instance_tid followed by a signed daily_times,
    /// read and written in that order.
    /// </summary>
    public class InstTimesInfo
    {
        public uint instance_tid;
        public int daily_times;

        public void UnMarshal(OctetsStreamLE os)
        {
            instance_tid = os.unmarshal_uint();
            daily_times = os.unmarshal_int();
        }

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(instance_tid);
            os.marshal(daily_times);
        }
    }

    /// <summary>
    /// One record of the second list: difficulty and then reset_times, both ints.
    /// </summary>
    public class ResetTimesInfo
    {
        public int difficulty;
        public int reset_times;

        public void UnMarshal(OctetsStreamLE os)
        {
            difficulty = os.unmarshal_int();
            reset_times = os.unmarshal_int();
        }

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(difficulty);
            os.marshal(reset_times);
        }
    }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        // count1 is written as given while the loop writes InstTimes.Length records, so keep
        // count1 equal to that length or the reader will split the stream wrongly; the same holds
        // for count2 and ResetTimes below.
        os.marshal(count1);
        for (int i = 0; i < InstTimes.Length; i++)
            InstTimes[i].Marshal(os);
        os.marshal(count2);
        for (int i = 0; i < ResetTimes.Length; i++)
            ResetTimes[i].Marshal(os);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        count1 = os.unmarshal_int();
        // A negative count1 makes the array creation throw OverflowException; zero gives an empty
        // array and no records are read.
        InstTimes = new InstTimesInfo[(int)count1];
        for (int i = 0; i < InstTimes.Length; i++)
        {
            InstTimes[i] = new InstTimesInfo();
            InstTimes[i].UnMarshal(os);
        }
        count2 = os.unmarshal_int();
        ResetTimes = new ResetTimesInfo[(int)count2];
        for (int i = 0; i < ResetTimes.Length; i++)
        {
            ResetTimes[i] = new ResetTimesInfo();
            ResetTimes[i].UnMarshal(os);
        }
    }
}
