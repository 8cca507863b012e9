/*
 * Carries one int result code, res. Marshal appends it after the base content, and UnMarshal reads
 * it back from the same position.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 266.
/// </summary>
public class UEGSS2CGainLeagueSkillItemRe : UEGSCmd
{
    public int res;

    public UEGSS2CGainLeagueSkillItemRe() : base(266) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(res);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        res = os.unmarshal_int();
    }
}
