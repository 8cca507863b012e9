/*
 * Carries command 302's list of player names. Marshal writes player_count and then each InfosInfo
 * name through UEGSCmdCodec. UnMarshal reads player_count and uses it to size infos before
 * decoding one name per slot.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 302.
/// </summary>
public class UEGSS2CBloodPlayerNotLogin : UEGSCmd
{
    public int player_count;
    public InfosInfo[] infos;

    public UEGSS2CBloodPlayerNotLogin() : base(302) { }

    public class InfosInfo
    {
        public string name;

        public void UnMarshal(OctetsStreamLE os)
        {
            name = UEGSCmdCodec.ReadString(os);
        }

        public void Marshal(OctetsStreamLE os)
        {
            UEGSCmdCodec.WriteString(os, name);
        }
    }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(player_count);
        for (int i = 0; i < infos.Length; i++)
            infos[i].Marshal(os);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        player_count = os.unmarshal_int();
        // The array length comes from player_count, so Marshal output decodes correctly only when
        // player_count equals infos.Length. For example, a count of 3 expects exactly three names
        // to follow.
        infos = new InfosInfo[(int)player_count];
        for (int i = 0; i < infos.Length; i++)
        {
            infos[i] = new InfosInfo();
            infos[i].UnMarshal(os);
        }
    }
}
