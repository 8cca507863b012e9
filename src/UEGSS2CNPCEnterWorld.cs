using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 11: an NPC was born in the host's sight. Its INFO record is
/// the NPC record the NPC commands carry (enter world, enter slice).
/// </summary>
public class UEGSS2CNPCEnterWorld : UEGSCmd
{
    public INFO info;

    public UEGSS2CNPCEnterWorld() : base(11) { }

    public class INFO
    {
        public long nid;
        public uint tid;
        public int hp;
        public int maxHp;
        public Vector3 pos;

        public void UnMarshal(OctetsStreamLE os)
        {
            nid = os.unmarshal_long();
            tid = os.unmarshal_uint();
            hp = os.unmarshal_int();
            maxHp = os.unmarshal_int();
            pos = new Vector3(os.unmarshal_float(), os.unmarshal_float(), os.unmarshal_float());
        }

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(nid);
            os.marshal(tid);
            os.marshal(hp);
            os.marshal(maxHp);
            os.marshal(pos.x);
            os.marshal(pos.y);
            os.marshal(pos.z);
        }
    }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        info.Marshal(os);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        info = new INFO();
        info.UnMarshal(os);
    }
}
