using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 9: the host casts skill_id on target (0 for none), as step
/// combo_index of a combo.
/// </summary>
public class UEGSC2SCastSkill : UEGSCmd
{
    public int skill_id;
    public long target;
    public int combo_index;

    public UEGSC2SCastSkill() : base(9) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(skill_id);
        os.marshal(target);
        os.marshal(combo_index);
        return os;
    }
}
