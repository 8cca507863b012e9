/*
 * Carries a count followed by that many InfoInfo pairs, each a uint ID and an int timeStamp;
 * InfoInfo handles its own two fields, and the command handles the count and the loop.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 249.
/// </summary>
public class UEGSS2CWing_Time_Limit_Active : UEGSCmd
{
    public int num;
    public InfoInfo[] info;

    public UEGSS2CWing_Time_Limit_Active() : base(249) { }

    public class InfoInfo
    {
        public uint ID;
        public int timeStamp;

        public void UnMarshal(OctetsStreamLE os)
        {
            ID = os.unmarshal_uint();
            timeStamp = os.unmarshal_int();
        }

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(ID);
            os.marshal(timeStamp);
        }
    }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        // The reader sizes info from num, so the layout holds only when num equals info.Length;
        // for example, num 2 with two entries gives the count and then two ID and timeStamp pairs.
        os.marshal(num);
        for (int i = 0; i < info.Length; i++)
            info[i].Marshal(os);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        num = os.unmarshal_int();
        info = new InfoInfo[(int)num];
        for (int i = 0; i < info.Length; i++)
        {
            info[i] = new InfoInfo();
            info[i].UnMarshal(os);
        }
    }
}
