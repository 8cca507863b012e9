/*
 * Carries command 41's result code, followed by a skill id with its real and base levels, read in
 * the order they are written.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 41.
/// </summary>
public class UEGSS2CHostLearnSkill : UEGSCmd
{
    public int ret;
    public ushort skill_id;
    public byte real_level;
    public byte base_level;

    public UEGSS2CHostLearnSkill() : base(41) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(ret);
        os.marshal(skill_id);
        os.marshal(real_level);
        os.marshal(base_level);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        // Each read must use the width of its field's type (int, ushort, byte, byte), or every
        // later field shifts.
        ret = os.unmarshal_int();
        skill_id = os.unmarshal_ushort();
        real_level = os.unmarshal_byte();
        base_level = os.unmarshal_byte();
    }
}
