/*
 * Carries a skill type and a skill id for command 121. They are written as two ints after whatever
 * base.Marshal puts in the stream and are read back in the same order by UnMarshal.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 121.
/// </summary>
public class UEGSS2CActivateRuneSkillRe : UEGSCmd
{
    public int skill_type;
    public int skill_id;

    public UEGSS2CActivateRuneSkillRe() : base(121) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(skill_type);
        os.marshal(skill_id);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        skill_type = os.unmarshal_int();
        skill_id = os.unmarshal_int();
    }
}
