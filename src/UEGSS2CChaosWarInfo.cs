/*
 * Carries two nested player records, a victim and then a killer. The outer Marshal and UnMarshal
 * write or read the base content and then hand each record to its own Marshal or UnMarshal, victim
 * first. The two layouts differ. Only the victim has a rank, which sits between the name and the
 * role id, so one record type cannot stand in for the other.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 184.
/// </summary>
public class UEGSS2CChaosWarInfo : UEGSCmd
{
    /// <summary>
    /// Must be non-null before Marshal, because Marshal calls into it directly. UnMarshal always
    /// replaces it with a fresh instance.
    /// </summary>
    public VictimInfoInfo victimInfo;
    public KillerInfoInfo killerInfo;

    public UEGSS2CChaosWarInfo() : base(184) { }

    public class VictimInfoInfo
    {
        public byte gender;
        public string name;
        public int rank;
        public long roleId;
        public byte prof;

        /// <summary>
        /// This read order mirrors Marshal below, field for field. Changing one without the other
        /// shifts every later read, including the whole killer record.
        /// </summary>
        public void UnMarshal(OctetsStreamLE os)
        {
            gender = os.unmarshal_byte();
            name = UEGSCmdCodec.ReadString(os);
            rank = os.unmarshal_int();
            roleId = os.unmarshal_long();
            prof = os.unmarshal_byte();
        }

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(gender);
            UEGSCmdCodec.WriteString(os, name);
            os.marshal(rank);
            os.marshal(roleId);
            os.marshal(prof);
        }
    }

    public class KillerInfoInfo
    {
        public byte gender;
        public string name;
        public long roleId;
        public byte prof;

        public void UnMarshal(OctetsStreamLE os)
        {
            gender = os.unmarshal_byte();
            name = UEGSCmdCodec.ReadString(os);
            roleId = os.unmarshal_long();
            prof = os.unmarshal_byte();
        }

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(gender);
            UEGSCmdCodec.WriteString(os, name);
            os.marshal(roleId);
            os.marshal(prof);
        }
    }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        victimInfo.Marshal(os);
        killerInfo.Marshal(os);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        victimInfo = new VictimInfoInfo();
        victimInfo.UnMarshal(os);
        killerInfo = new KillerInfoInfo();
        killerInfo.UnMarshal(os);
    }
}
