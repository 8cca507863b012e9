/*
 * Reports a kill for command 190 as a killer record followed by a victim record. The two nested
 * types have the same five fields in the same wire order: gender byte, name, prof byte, long
 * roleId, int faction. Each has a matching Marshal and UnMarshal pair, which the command-level
 * methods call killer first after the base header.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 190.
/// </summary>
public class UEGSS2CBattleKillInfo : UEGSCmd
{
    public KillerInfoInfo killerInfo;
    public VictimInfoInfo victimInfo;

    public UEGSS2CBattleKillInfo() : base(190) { }

    public class KillerInfoInfo
    {
        public byte gender;
        public string name;
        public byte prof;
        public long roleId;
        public int faction;

        public void UnMarshal(OctetsStreamLE os)
        {
            gender = os.unmarshal_byte();
            name = UEGSCmdCodec.ReadString(os);
            prof = os.unmarshal_byte();
            roleId = os.unmarshal_long();
            faction = os.unmarshal_int();
        }

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(gender);
            // Names go through UEGSCmdCodec on both sides, so reading and writing use the same
            // form. Keeping the call between gender and prof keeps the two methods aligned.
            UEGSCmdCodec.WriteString(os, name);
            os.marshal(prof);
            os.marshal(roleId);
            os.marshal(faction);
        }
    }

    public class VictimInfoInfo
    {
        public byte gender;
        public string name;
        public byte prof;
        public long roleId;
        public int faction;

        public void UnMarshal(OctetsStreamLE os)
        {
            gender = os.unmarshal_byte();
            name = UEGSCmdCodec.ReadString(os);
            prof = os.unmarshal_byte();
            roleId = os.unmarshal_long();
            faction = os.unmarshal_int();
        }

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(gender);
            UEGSCmdCodec.WriteString(os, name);
            os.marshal(prof);
            os.marshal(roleId);
            os.marshal(faction);
        }
    }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        killerInfo.Marshal(os);
        victimInfo.Marshal(os);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        // New record objects are created on every decode, so any earlier killerInfo or victimInfo
        // instance is replaced rather than overwritten field by field.
        killerInfo = new KillerInfoInfo();
        killerInfo.UnMarshal(os);
        victimInfo = new VictimInfoInfo();
        victimInfo.UnMarshal(os);
    }
}
