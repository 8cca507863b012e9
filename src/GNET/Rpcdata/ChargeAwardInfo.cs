/*
 * Six ints describing one charge award, marshalled in declaration order from tid to
 * last_award_time and read back in the same sequence. All of them are value types, so Clone is a
 * member-wise copy.
 */
using GNET.Common;

namespace GNET.Rpcdata
{
    /// <summary>
    /// The state of one charge award.
    /// </summary>
    public class ChargeAwardInfo : MarshalData
    {
        public int tid;
        public int award_idx;
        public int award_mask;
        public int award_value;
        public int award_cur_finish_state;
        public int last_award_time;

        public override object Clone()
        {
            return new ChargeAwardInfo
            {
                tid = tid,
                award_idx = award_idx,
                award_mask = award_mask,
                award_value = award_value,
                award_cur_finish_state = award_cur_finish_state,
                last_award_time = last_award_time
            };
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(tid);
            os.marshal(award_idx);
            os.marshal(award_mask);
            os.marshal(award_value);
            os.marshal(award_cur_finish_state);
            os.marshal(last_award_time);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            // Every field is an int, so reordering these reads against marshal would raise no
            // error. It would shift values into the wrong fields; for example, award_mask would
            // land in award_idx.
            os.unmarshal(ref tid);
            os.unmarshal(ref award_idx);
            os.unmarshal(ref award_mask);
            os.unmarshal(ref award_value);
            os.unmarshal(ref award_cur_finish_state);
            os.unmarshal(ref last_award_time);
            return os;
        }
    }
}
