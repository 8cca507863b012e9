using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 148. Fields are marshalled in the order the handlers use them.
/// </summary>
public class UEGSS2CEquipDecompose : UEGSCmd
{
    public int result;
    public int products;

    public UEGSS2CEquipDecompose() : base(148) { }

    public class PRODUCT
    {
        public int count;
        public uint tid;

        public void UnMarshal(OctetsStreamLE os)
        {
            count = os.unmarshal_int();
            tid = os.unmarshal_uint();
        }

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(count);
            os.marshal(tid);
        }
    }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(result);
        os.marshal(products);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        result = os.unmarshal_int();
        products = os.unmarshal_int();
    }
}
