/*
 * Carries command 291 as a length-prefixed array of house_info entries. Each entry is an int
 * statu, a string owner_name written through UEGSCmdCodec, and an int vip_level.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 291.
/// </summary>
public class UEGSS2CSyncHouseInfo : UEGSCmd
{
    /// <summary>
    /// infos has no default value and must be set before Marshal, which reads its Length.
    /// </summary>
    public house_info[] infos;

    public UEGSS2CSyncHouseInfo() : base(291) { }

    public class house_info
    {
        public int statu;
        public string owner_name;
        public int vip_level;

        public void UnMarshal(OctetsStreamLE os)
        {
            statu = os.unmarshal_int();
            // The string sits between two ints, so ReadString must consume exactly what
            // WriteString wrote; otherwise vip_level and every later entry would misalign.
            owner_name = UEGSCmdCodec.ReadString(os);
            vip_level = os.unmarshal_int();
        }

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(statu);
            UEGSCmdCodec.WriteString(os, owner_name);
            os.marshal(vip_level);
        }
    }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(infos.Length);
        for (int i = 0; i < infos.Length; i++)
            infos[i].Marshal(os);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        infos = new house_info[os.unmarshal_int()];
        for (int i = 0; i < infos.Length; i++)
        {
            infos[i] = new house_info();
            infos[i].UnMarshal(os);
        }
    }
}
