using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 0. Fields are marshalled in the order the handlers use them.
/// </summary>
public class UEGSS2CPlayerInfo : UEGSCmd
{
    public InfoInfo info;

    public UEGSS2CPlayerInfo() : base(0) { }

    public class InfoInfo
    {
        public int faction;
        public long cid;
        public int infoState;

        public void UnMarshal(OctetsStreamLE os)
        {
            faction = os.unmarshal_int();
            cid = os.unmarshal_long();
            infoState = os.unmarshal_int();
        }

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(faction);
            os.marshal(cid);
            os.marshal(infoState);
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
        info = new InfoInfo();
        info.UnMarshal(os);
    }
}
