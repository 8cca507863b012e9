/*
 * Carries command 74 as an int where, then a length-prefixed list of ReqInfo pairs of srcIndex and
 * dstIndex. Each pair is serialized by ReqInfo itself.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 74.
/// </summary>
public class UEGSS2CSortInventory : UEGSCmd
{
    public int where;
    /// <summary>
    /// req has no default value, so it must be assigned before Marshal, which reads req.Length.
    /// </summary>
    public ReqInfo[] req;

    public UEGSS2CSortInventory() : base(74) { }

    public class ReqInfo
    {
        public int srcIndex;
        public int dstIndex;

        public void UnMarshal(OctetsStreamLE os)
        {
            srcIndex = os.unmarshal_int();
            dstIndex = os.unmarshal_int();
        }

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(srcIndex);
            os.marshal(dstIndex);
        }
    }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(where);
        // Example: two moves, 3 to 5 and 0 to 1, are written after where as 2, 3, 5, 0, 1.
        os.marshal(req.Length);
        for (int i = 0; i < req.Length; i++)
            req[i].Marshal(os);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        where = os.unmarshal_int();
        req = new ReqInfo[os.unmarshal_int()];
        for (int i = 0; i < req.Length; i++)
        {
            req[i] = new ReqInfo();
            req[i].UnMarshal(os);
        }
    }
}
