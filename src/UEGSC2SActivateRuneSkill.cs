using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 52: activate the rune skill skill_id on skill type skill_type
/// (the shortcut button less one), as its answer UEGSS2CActivateRuneSkillRe names them.
/// </summary>
public class UEGSC2SActivateRuneSkill : UEGSCmd
{
    public int skill_type;
    public int skill_id;

    public UEGSC2SActivateRuneSkill() : base(52) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(skill_type);
        os.marshal(skill_id);
        return os;
    }
}
