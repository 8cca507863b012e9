using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 28: the changing figures of an NPC in sight (its life and the
/// object it targets), the NPC's counterpart of UEGSS2CPlayerInfo0.
/// </summary>
public class UEGSS2CNPCInfo0 : UEGSCmd
{
    public long idNPC;
    public int hp;
    public int maxHp;
    public long target;

    public UEGSS2CNPCInfo0() : base(28) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(idNPC);
        os.marshal(hp);
        os.marshal(maxHp);
        os.marshal(target);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        idNPC = os.unmarshal_long();
        hp = os.unmarshal_int();
        maxHp = os.unmarshal_int();
        target = os.unmarshal_long();
    }
}
