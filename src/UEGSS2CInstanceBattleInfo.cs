/*
 * Carries command 166's short count and int used_time, followed by count battle records of damage,
 * prof, roleid and gender.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 166.
/// </summary>
public class UEGSS2CInstanceBattleInfo : UEGSCmd
{
    public short count;
    public int used_time;
    public BattleInfosInfo[] battleInfos;

    public UEGSS2CInstanceBattleInfo() : base(166) { }

    public class BattleInfosInfo
    {
        public int damage;
        public int prof;
        public long roleid;
        public int gender;

        public void UnMarshal(OctetsStreamLE os)
        {
            damage = os.unmarshal_int();
            prof = os.unmarshal_int();
            roleid = os.unmarshal_long();
            gender = os.unmarshal_int();
        }

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(damage);
            os.marshal(prof);
            os.marshal(roleid);
            os.marshal(gender);
        }
    }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        // count is written as given, but the loop writes every element of battleInfos, so count
        // must equal battleInfos.Length or the reader takes the wrong number of records.
        os.marshal(count);
        os.marshal(used_time);
        for (int i = 0; i < battleInfos.Length; i++)
            battleInfos[i].Marshal(os);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        count = os.unmarshal_short();
        used_time = os.unmarshal_int();
        // The short count widens to int to size the array, so 3 reads three int, int, long, int
        // records; a negative count throws.
        battleInfos = new BattleInfosInfo[(int)count];
        for (int i = 0; i < battleInfos.Length; i++)
        {
            battleInfos[i] = new BattleInfosInfo();
            battleInfos[i].UnMarshal(os);
        }
    }
}
