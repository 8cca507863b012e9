/*
 * Encodes and decodes command 172 as a list of tid and count pairs. Marshal appends the list
 * length and then each ObjsInfo's two fields to the stream from base.Marshal. UnMarshal reads them
 * back in the same order after base.UnMarshal.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 172.
/// </summary>
public class UEGSS2CAcceptChargeAwardResult : UEGSCmd
{
    public ObjsInfo[] objs;

    public UEGSS2CAcceptChargeAwardResult() : base(172) { }

    public class ObjsInfo
    {
        public uint tid;
        public int count;

        public void UnMarshal(OctetsStreamLE os)
        {
            tid = os.unmarshal_uint();
            count = os.unmarshal_int();
        }

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(tid);
            os.marshal(count);
        }
    }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(objs.Length);
        for (int i = 0; i < objs.Length; i++)
            objs[i].Marshal(os);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        // The array is sized from the leading count. A count of 0 gives an empty, non-null array,
        // and a negative count throws OverflowException.
        objs = new ObjsInfo[os.unmarshal_int()];
        for (int i = 0; i < objs.Length; i++)
        {
            objs[i] = new ObjsInfo();
            objs[i].UnMarshal(os);
        }
    }
}
