/*
 * Sends game command 50: the int skill_id followed by two bools, to_max and then auto, in that
 * order.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 50.
/// </summary>
public class UEGSC2SLearnSkill : UEGSCmd
{
    public int skill_id;
    public bool to_max;
    public bool auto;

    public UEGSC2SLearnSkill() : base(50) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(skill_id);
        os.marshal(to_max);
        os.marshal(auto);
        return os;
    }
}
