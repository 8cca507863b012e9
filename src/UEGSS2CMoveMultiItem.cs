/*
 * Carries command 72 as a location int, then a count, then that many three-int ReqInfo records.
 * Marshal and UnMarshal keep the record fields in the same order. The count read from the stream
 * decides how many records the reader takes.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 72.
/// </summary>
public class UEGSS2CMoveMultiItem : UEGSCmd
{
    public int where;
    public int req_ok_count;
    public ReqInfo[] req;

    public UEGSS2CMoveMultiItem() : base(72) { }

    public class ReqInfo
    {
        public int src_index;
        public int dst_index;
        public int amount;

        public void UnMarshal(OctetsStreamLE os)
        {
            src_index = os.unmarshal_int();
            dst_index = os.unmarshal_int();
            amount = os.unmarshal_int();
        }

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(src_index);
            os.marshal(dst_index);
            os.marshal(amount);
        }
    }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(where);
        // The reader allocates req_ok_count records, but the loop below writes req.Length of them,
        // so the two must be equal. For example, with a count of 2 and three records, the third
        // record's ints would be read as whatever follows.
        os.marshal(req_ok_count);
        for (int i = 0; i < req.Length; i++)
            req[i].Marshal(os);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        where = os.unmarshal_int();
        req_ok_count = os.unmarshal_int();
        req = new ReqInfo[(int)req_ok_count];
        for (int i = 0; i < req.Length; i++)
        {
            req[i] = new ReqInfo();
            req[i].UnMarshal(os);
        }
    }
}
