/*
 * Carries a uint packType followed by the ints index and result.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 259.
/// </summary>
public class UEGSS2CRefineResult : UEGSCmd
{
    public uint packType;
    public int index;
    public int result;

    public UEGSS2CRefineResult() : base(259) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(packType);
        os.marshal(index);
        os.marshal(result);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        // packType is read with unmarshal_uint to match its uint type, then index and result as
        // ints, in the order Marshal writes them.
        packType = os.unmarshal_uint();
        index = os.unmarshal_int();
        result = os.unmarshal_int();
    }
}
