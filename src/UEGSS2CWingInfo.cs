/*
 * Carries a wing id, a go_ahead value, a count with that many InfoInfo records after it, and then
 * purpose. Each InfoInfo holds its own values and two nested lists, each with a count in front:
 * the sub_level ints and the QuenchInfo pairs of type and value. The command calls into InfoInfo,
 * which calls into QuenchInfo, so each level writes and reads its own fields in one shared order.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 245.
/// </summary>
public class UEGSS2CWingInfo : UEGSCmd
{
    public int wingID;
    public int go_ahead;
    public int num;
    public InfoInfo[] Info;
    public int purpose;

    public UEGSS2CWingInfo() : base(245) { }

    public class InfoInfo
    {
        public int tid;
        public int stage;
        public int[] sub_level;
        public int bless;
        public int item_index;
        public int quench_point_conut;
        public QuenchInfo[] quenchingInfos;

        public void UnMarshal(OctetsStreamLE os)
        {
            tid = os.unmarshal_int();
            stage = os.unmarshal_int();
            // The int read here is the sub_level count; a count of 0 gives an empty array, and the
            // loop then reads nothing.
            sub_level = new int[os.unmarshal_int()];
            for (int i = 0; i < sub_level.Length; i++)
                sub_level[i] = os.unmarshal_int();
            bless = os.unmarshal_int();
            item_index = os.unmarshal_int();
            quench_point_conut = os.unmarshal_int();
            // The quench count is stored in quench_point_conut and also sizes the array, so after
            // a read the two agree.
            quenchingInfos = new QuenchInfo[quench_point_conut];
            for (int i = 0; i < quenchingInfos.Length; i++)
            {
                quenchingInfos[i] = new QuenchInfo();
                quenchingInfos[i].UnMarshal(os);
            }
        }

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(tid);
            os.marshal(stage);
            os.marshal(sub_level.Length);
            for (int i = 0; i < sub_level.Length; i++)
                os.marshal(sub_level[i]);
            os.marshal(bless);
            os.marshal(item_index);
            os.marshal(quench_point_conut);
            // Loops on quench_point_conut, not on the array length, so quenchingInfos must hold at
            // least that many entries.
            for (int i = 0; i < quench_point_conut; i++)
                quenchingInfos[i].Marshal(os);
        }
    }

    public class QuenchInfo
    {
        public int type;
        public int value;

        public void UnMarshal(OctetsStreamLE os)
        {
            type = os.unmarshal_int();
            value = os.unmarshal_int();
        }

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(type);
            os.marshal(value);
        }
    }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(wingID);
        os.marshal(go_ahead);
        // The reader sizes Info from num, so the layout holds only when num equals Info.Length;
        // purpose comes after the last record.
        os.marshal(num);
        for (int i = 0; i < Info.Length; i++)
            Info[i].Marshal(os);
        os.marshal(purpose);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        wingID = os.unmarshal_int();
        go_ahead = os.unmarshal_int();
        num = os.unmarshal_int();
        Info = new InfoInfo[(int)num];
        for (int i = 0; i < Info.Length; i++)
        {
            Info[i] = new InfoInfo();
            Info[i].UnMarshal(os);
        }
        purpose = os.unmarshal_int();
    }
}
