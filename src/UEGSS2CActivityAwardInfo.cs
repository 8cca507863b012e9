/*
 * Encodes command 160, which holds two separately counted lists and a trailing int. Marshal writes
 * the InfoInfo list with its count, then the Number_infosInfo list with its count, and finally
 * all. Each Number_infosInfo entry carries its own nested count of index and number pairs.
 * UnMarshal walks the stream in exactly that order, so a field added on one side must be added on
 * the other at the same position.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 160.
/// </summary>
public class UEGSS2CActivityAwardInfo : UEGSCmd
{
    public InfoInfo[] info;
    public Number_infosInfo[] number_infos;
    public int all;

    public UEGSS2CActivityAwardInfo() : base(160) { }

    public class InfoInfo
    {
        public uint tid;
        /// <summary>
        /// This field goes on the wire as a single byte, unlike the int fields around it, so the
        /// byte overloads must be kept in both Marshal and UnMarshal.
        /// </summary>
        public byte award_qualification;
        public int award_value;
        public int award_idx;
        public int award_mask;
        public int last_award_time;

        public void UnMarshal(OctetsStreamLE os)
        {
            tid = os.unmarshal_uint();
            award_qualification = os.unmarshal_byte();
            award_value = os.unmarshal_int();
            award_idx = os.unmarshal_int();
            award_mask = os.unmarshal_int();
            last_award_time = os.unmarshal_int();
        }

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(tid);
            os.marshal(award_qualification);
            os.marshal(award_value);
            os.marshal(award_idx);
            os.marshal(award_mask);
            os.marshal(last_award_time);
        }
    }

    public class Number_infosInfo
    {
        public uint tid;
        public IdxInfo[] idx_infos;

        /// <summary>
        /// IdxInfo has no codec of its own. The enclosing Number_infosInfo writes and reads its two
        /// ints inline.
        /// </summary>
        public class IdxInfo
        {
            public int index;
            public int number;
        }

        public void UnMarshal(OctetsStreamLE os)
        {
            tid = os.unmarshal_uint();
            // Each entry's count is read right after its tid, so entries can hold different
            // numbers of pairs. For example, a count of 2 is followed by index, number, index,
            // number.
            idx_infos = new IdxInfo[os.unmarshal_int()];
            for (int i = 0; i < idx_infos.Length; i++)
            {
                idx_infos[i] = new IdxInfo();
                idx_infos[i].index = os.unmarshal_int();
                idx_infos[i].number = os.unmarshal_int();
            }
        }

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(tid);
            os.marshal(idx_infos.Length);
            for (int i = 0; i < idx_infos.Length; i++)
            {
                os.marshal(idx_infos[i].index);
                os.marshal(idx_infos[i].number);
            }
        }
    }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(info.Length);
        for (int i = 0; i < info.Length; i++)
            info[i].Marshal(os);
        os.marshal(number_infos.Length);
        for (int i = 0; i < number_infos.Length; i++)
            number_infos[i].Marshal(os);
        os.marshal(all);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        info = new InfoInfo[os.unmarshal_int()];
        for (int i = 0; i < info.Length; i++)
        {
            info[i] = new InfoInfo();
            info[i].UnMarshal(os);
        }
        number_infos = new Number_infosInfo[os.unmarshal_int()];
        for (int i = 0; i < number_infos.Length; i++)
        {
            number_infos[i] = new Number_infosInfo();
            number_infos[i].UnMarshal(os);
        }
        // all is read only after both lists have been fully consumed, so it sits last in the
        // payload.
        all = os.unmarshal_int();
    }
}
