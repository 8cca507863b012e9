/*
 * Carries command 13's single InfoMatter: a long mid, uint tid, int type, three position floats
 * and an int money.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 13: a matter dropped in the host's sight (the InfoMatter record).
/// </summary>
public class UEGSS2CMatterEnterWorld : UEGSCmd
{
    public InfoMatter info;

    public UEGSS2CMatterEnterWorld() : base(13) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(info.mid);
        os.marshal(info.tid);
        os.marshal(info.type);
        // The position goes out as x, y, z; info has no initializer, so it must be set before
        // Marshal.
        os.marshal(info.pos.x);
        os.marshal(info.pos.y);
        os.marshal(info.pos.z);
        os.marshal(info.money);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        info = new InfoMatter();
        info.mid = os.unmarshal_long();
        info.tid = os.unmarshal_uint();
        info.type = os.unmarshal_int();
        // C# evaluates constructor arguments left to right, so the three float reads fill x, y and
        // z in the order they were written.
        info.pos = new Vector3(os.unmarshal_float(), os.unmarshal_float(), os.unmarshal_float());
        info.money = os.unmarshal_int();
    }
}
