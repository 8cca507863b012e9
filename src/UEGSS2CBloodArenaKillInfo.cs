/*
 * Reports a kill for command 286 as a killer record and a victimplayer record, written and read in
 * that order after the base header. Both nested types share one field order: gender byte, long
 * roleid, name, prof byte, int name_len, int faction. Each type has its own Marshal and UnMarshal,
 * which must keep that order.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 286.
/// </summary>
public class UEGSS2CBloodArenaKillInfo : UEGSCmd
{
    public KillerInfo killer;
    public VictimplayerInfo victimplayer;

    public UEGSS2CBloodArenaKillInfo() : base(286) { }

    public class KillerInfo
    {
        public byte gender;
        public long roleid;
        public string name;
        public byte prof;
        public int name_len;
        public int faction;

        public void UnMarshal(OctetsStreamLE os)
        {
            gender = os.unmarshal_byte();
            roleid = os.unmarshal_long();
            name = UEGSCmdCodec.ReadString(os);
            prof = os.unmarshal_byte();
            // name_len is a separate int field read after prof. Nothing here ties it to the length
            // of name, so the two values travel independently.
            name_len = os.unmarshal_int();
            faction = os.unmarshal_int();
        }

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(gender);
            os.marshal(roleid);
            UEGSCmdCodec.WriteString(os, name);
            os.marshal(prof);
            os.marshal(name_len);
            os.marshal(faction);
        }
    }

    public class VictimplayerInfo
    {
        public byte gender;
        public long roleid;
        public string name;
        public byte prof;
        public int name_len;
        public int faction;

        public void UnMarshal(OctetsStreamLE os)
        {
            gender = os.unmarshal_byte();
            roleid = os.unmarshal_long();
            name = UEGSCmdCodec.ReadString(os);
            prof = os.unmarshal_byte();
            name_len = os.unmarshal_int();
            faction = os.unmarshal_int();
        }

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(gender);
            os.marshal(roleid);
            UEGSCmdCodec.WriteString(os, name);
            os.marshal(prof);
            os.marshal(name_len);
            os.marshal(faction);
        }
    }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        killer.Marshal(os);
        victimplayer.Marshal(os);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        // The killer must be fully decoded before the victim record starts, because the victim's
        // bytes follow directly after the killer's faction.
        killer = new KillerInfo();
        killer.UnMarshal(os);
        victimplayer = new VictimplayerInfo();
        victimplayer.UnMarshal(os);
    }
}
