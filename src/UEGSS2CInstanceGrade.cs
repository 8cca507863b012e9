/*
 * Carries command 108's uint inst_id, followed by the ints grade, is_first_3star and used_time, in
 * that order.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 108.
/// </summary>
public class UEGSS2CInstanceGrade : UEGSCmd
{
    public uint inst_id;
    public int grade;
    public int is_first_3star;
    public int used_time;

    public UEGSS2CInstanceGrade() : base(108) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(inst_id);
        os.marshal(grade);
        os.marshal(is_first_3star);
        os.marshal(used_time);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        inst_id = os.unmarshal_uint();
        grade = os.unmarshal_int();
        // is_first_3star travels as a full int, not a bool, so both sides must use int width for
        // it.
        is_first_3star = os.unmarshal_int();
        used_time = os.unmarshal_int();
    }
}
