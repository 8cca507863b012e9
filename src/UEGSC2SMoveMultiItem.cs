using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 17: the moves that merge piles of a pack, in the order the
/// server applies them (its answer, UEGSS2CMoveMultiItem, has the same form).
/// </summary>
public class UEGSC2SMoveMultiItem : UEGSCmd
{
    public int where;
    public ReqInfo[] req = new ReqInfo[0];

    public UEGSC2SMoveMultiItem() : base(17) { }

    public class ReqInfo
    {
        public int src_index;
        public int dst_index;
        public int amount;
    }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(where);
        os.marshal(req.Length);
        for (int i = 0; i < req.Length; i++)
        {
            os.marshal(req[i].src_index);
            os.marshal(req[i].dst_index);
            os.marshal(req[i].amount);
        }
        return os;
    }
}
