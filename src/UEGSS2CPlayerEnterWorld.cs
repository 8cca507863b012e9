using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 12. Fields are marshalled in the order the handlers use them.
/// </summary>
public class UEGSS2CPlayerEnterWorld : UEGSCmd
{
    public PlayerInfoInfo playerInfo;

    public UEGSS2CPlayerEnterWorld() : base(12) { }

    public class PlayerInfoInfo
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
        playerInfo.Marshal(os);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        playerInfo = new PlayerInfoInfo();
        playerInfo.UnMarshal(os);
    }
}
