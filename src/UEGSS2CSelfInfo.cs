using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 3: who the host is, sent when it enters the world (the role's
/// id, name, profession, gender and level; UEHostPlayer.Init takes them).
/// </summary>
public class UEGSS2CSelfInfo : UEGSCmd
{
    public long cid;
    public Octets name = new Octets();
    public int prof;
    public int gender;
    public int level;

    public UEGSS2CSelfInfo() : base(3) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(cid);
        os.marshal(name);
        os.marshal(prof);
        os.marshal(gender);
        os.marshal(level);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        cid = os.unmarshal_long();
        name = os.unmarshal_Octets();
        prof = os.unmarshal_int();
        gender = os.unmarshal_int();
        level = os.unmarshal_int();
    }
}
