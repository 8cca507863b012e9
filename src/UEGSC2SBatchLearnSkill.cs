using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 51: raise each skill of skill_ids by one level at once (the
/// answer, UEGSS2CBatchLearnSkillRe, gives each skill's new level).
/// </summary>
public class UEGSC2SBatchLearnSkill : UEGSCmd
{
    public int[] skill_ids;

    public UEGSC2SBatchLearnSkill() : base(51) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(skill_ids.Length);
        for (int i = 0; i < skill_ids.Length; i++)
            os.marshal(skill_ids[i]);
        return os;
    }
}
