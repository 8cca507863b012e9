/*
 * Reports a result and a list of produced items. Marshal writes the result, then the array length
 * as a count prefix, then each product's count and tid. UnMarshal reads the result, sizes the
 * array from the prefix and fills it in order.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 148.
/// </summary>
public class UEGSS2CEquipDecompose : UEGSCmd
{
    public int result;
    public PRODUCT[] products;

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
        // UnMarshal uses this length prefix to size the array. For example, two products are
        // written as 2 followed by two count and tid pairs.
        os.marshal(products.Length);
        for (int i = 0; i < products.Length; i++)
            products[i].Marshal(os);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        result = os.unmarshal_int();
        products = new PRODUCT[os.unmarshal_int()];
        for (int i = 0; i < products.Length; i++)
        {
            products[i] = new PRODUCT();
            products[i].UnMarshal(os);
        }
    }
}
