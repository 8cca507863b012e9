/*
 * Carries command 76 with the same six fields as command 75, but in a different wire order:
 * location and inv_size, then the content block, then the three level ints.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 76.
/// </summary>
public class UEGSS2CSelfInventoryDetailData : UEGSCmd
{
    public int location;
    public int inv_size;
    public byte[] content;
    public int effectLvl;
    public int max_active_effectLvl;
    public int max_effectLvl;

    public UEGSS2CSelfInventoryDetailData() : base(76) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(location);
        os.marshal(inv_size);
        // Because content sits in the middle of the stream here, UnMarshal must read the trailing
        // ints only after ReadBytes has consumed the block; swapping those steps would misalign
        // them.
        UEGSCmdCodec.WriteBytes(os, content);
        os.marshal(effectLvl);
        os.marshal(max_active_effectLvl);
        os.marshal(max_effectLvl);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        location = os.unmarshal_int();
        inv_size = os.unmarshal_int();
        content = UEGSCmdCodec.ReadBytes(os);
        effectLvl = os.unmarshal_int();
        max_active_effectLvl = os.unmarshal_int();
        max_effectLvl = os.unmarshal_int();
    }
}
