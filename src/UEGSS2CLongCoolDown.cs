/*
 * Carries command 250's cooldown list as an int count followed by that many records of int id,
 * ushort cd_type, ushort limit_count and int timestamp.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 250.
/// </summary>
public class UEGSS2CLongCoolDown : UEGSCmd
{
    public List<CoolsInfo> cools;

    public UEGSS2CLongCoolDown() : base(250) { }

    public class CoolsInfo
    {
        public int id;
        public ushort cd_type;
        public ushort limit_count;
        public int timestamp;

        public void UnMarshal(OctetsStreamLE os)
        {
            id = os.unmarshal_int();
            cd_type = os.unmarshal_ushort();
            limit_count = os.unmarshal_ushort();
            timestamp = os.unmarshal_int();
        }

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(id);
            os.marshal(cd_type);
            os.marshal(limit_count);
            os.marshal(timestamp);
        }
    }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        // cools has no initializer, so it must be assigned before Marshal; an empty list writes
        // only a count of 0.
        os.marshal(cools.Count);
        for (int i = 0; i < cools.Count; i++)
            cools[i].Marshal(os);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        int coolsCount = os.unmarshal_int();
        // The count pre-sizes the list, so 2 reads two records; a negative count makes the List
        // constructor throw.
        cools = new List<CoolsInfo>(coolsCount);
        for (int i = 0; i < coolsCount; i++)
        {
            CoolsInfo item = new CoolsInfo();
            item.UnMarshal(os);
            cools.Add(item);
        }
    }
}
