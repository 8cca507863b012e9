/*
 * Carries four ints: a result code, caste, caste_cur_day and league_cur_day. Marshal writes them
 * after the base content in declaration order, and UnMarshal reads them back the same way. Adding
 * a field therefore means changing both methods at the same position.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 267.
/// </summary>
public class UEGSS2CGetLeagueSkillItemInfoRe : UEGSCmd
{
    public int res;
    public int caste;
    public int caste_cur_day;
    public int league_cur_day;

    public UEGSS2CGetLeagueSkillItemInfoRe() : base(267) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(res);
        os.marshal(caste);
        os.marshal(caste_cur_day);
        os.marshal(league_cur_day);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        res = os.unmarshal_int();
        caste = os.unmarshal_int();
        caste_cur_day = os.unmarshal_int();
        league_cur_day = os.unmarshal_int();
    }
}
