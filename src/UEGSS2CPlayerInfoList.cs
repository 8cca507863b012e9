using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 2. Fields are marshalled in the order the handlers use them.
/// </summary>
public class UEGSS2CPlayerInfoList : UEGSCmd
{
    public int count;
    public InfoListInfo[] infoList;

    public UEGSS2CPlayerInfoList() : base(2) { }

    public class InfoListInfo
    {
        public long cid;
        public int faction;
        public int infoState;

        public void UnMarshal(OctetsStreamLE os)
        {
            cid = os.unmarshal_long();
            faction = os.unmarshal_int();
            infoState = os.unmarshal_int();
        }

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(cid);
            os.marshal(faction);
            os.marshal(infoState);
        }
    }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(count);
        for (int i = 0; i < infoList.Length; i++)
            infoList[i].Marshal(os);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        count = os.unmarshal_int();
        infoList = new InfoListInfo[(int)count];
        for (int i = 0; i < infoList.Length; i++)
        {
            infoList[i] = new InfoListInfo();
            infoList[i].UnMarshal(os);
        }
    }
}
