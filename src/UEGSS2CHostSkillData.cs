using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 40. Fields are marshalled in the order the handlers use them.
/// </summary>
public class UEGSS2CHostSkillData : UEGSCmd
{
    public int skillData;

    public UEGSS2CHostSkillData() : base(40) { }

    public class SkillData
    {
        public long idSkill;
        public int level;

        public void UnMarshal(OctetsStreamLE os)
        {
            idSkill = os.unmarshal_long();
            level = os.unmarshal_int();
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
        os.marshal(skillData);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        skillData = os.unmarshal_int();
    }
}
