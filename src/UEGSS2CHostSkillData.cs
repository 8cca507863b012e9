/*
 * Carries command 40's skill list as an int count followed by that many records, each an int id
 * and a byte level.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 40.
/// </summary>
public class UEGSS2CHostSkillData : UEGSCmd
{
    public SkillData[] skillData;

    public UEGSS2CHostSkillData() : base(40) { }

    public class SkillData
    {
        public int idSkill;
        public byte level;

        public void UnMarshal(OctetsStreamLE os)
        {
            idSkill = os.unmarshal_int();
            level = os.unmarshal_byte();
        }

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(idSkill);
            os.marshal(level);
        }
    }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        // skillData has no initializer, so it must be assigned before Marshal; an empty array
        // writes only a count of 0.
        os.marshal(skillData.Length);
        for (int i = 0; i < skillData.Length; i++)
            skillData[i].Marshal(os);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        // The count sizes the array, so a count of 2 reads two id/level pairs; a negative count
        // makes the array creation throw.
        skillData = new SkillData[os.unmarshal_int()];
        for (int i = 0; i < skillData.Length; i++)
        {
            skillData[i] = new SkillData();
            skillData[i].UnMarshal(os);
        }
    }
}
