/*
 * Carries command 120's list of skill id and base level pairs. Marshal writes the list length and
 * then each Learn_pairInfo's two ints. UnMarshal reads the length, allocates the array and fills
 * each entry in place.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 120.
/// </summary>
public class UEGSS2CBatchLearnSkillRe : UEGSCmd
{
    public Learn_pairInfo[] learn_pair;

    public UEGSS2CBatchLearnSkillRe() : base(120) { }

    public class Learn_pairInfo
    {
        public int skill_id;
        public int base_level;

        public void UnMarshal(OctetsStreamLE os)
        {
            skill_id = os.unmarshal_int();
            base_level = os.unmarshal_int();
        }

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(skill_id);
            os.marshal(base_level);
        }
    }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(learn_pair.Length);
        for (int i = 0; i < learn_pair.Length; i++)
            learn_pair[i].Marshal(os);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        // With two pairs, the payload after the header is 2, id, level, id, level. A count of 0
        // leaves an empty, non-null array.
        learn_pair = new Learn_pairInfo[os.unmarshal_int()];
        for (int i = 0; i < learn_pair.Length; i++)
        {
            learn_pair[i] = new Learn_pairInfo();
            learn_pair[i].UnMarshal(os);
        }
    }
}
