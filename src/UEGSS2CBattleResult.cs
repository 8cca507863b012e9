/*
 * Carries command 176's end-of-battle table: a counted list of battle_info rows followed by the
 * winning faction. Marshal writes the row count, each row and then win_faction. UnMarshal reads
 * them in that order and lets each row decode itself.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 176.
/// </summary>
public class UEGSS2CBattleResult : UEGSCmd
{
    public battle_info[] info;
    public int win_faction;

    public UEGSS2CBattleResult() : base(176) { }

    public class battle_info
    {
        public long roleId;
        public byte battle_faction;
        public int score;
        public int rank;
        public int kill_player_num;
        public byte prof;
        public byte gender;
        public string name;

        public void UnMarshal(OctetsStreamLE os)
        {
            roleId = os.unmarshal_long();
            // battle_faction, prof and gender are single bytes on the wire, while score, rank and
            // kill_player_num are ints. The read types here must match the write types in Marshal.
            battle_faction = os.unmarshal_byte();
            score = os.unmarshal_int();
            rank = os.unmarshal_int();
            kill_player_num = os.unmarshal_int();
            prof = os.unmarshal_byte();
            gender = os.unmarshal_byte();
            name = UEGSCmdCodec.ReadString(os);
        }

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(roleId);
            os.marshal(battle_faction);
            os.marshal(score);
            os.marshal(rank);
            os.marshal(kill_player_num);
            os.marshal(prof);
            os.marshal(gender);
            UEGSCmdCodec.WriteString(os, name);
        }
    }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(info.Length);
        for (int i = 0; i < info.Length; i++)
            info[i].Marshal(os);
        os.marshal(win_faction);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        info = new battle_info[os.unmarshal_int()];
        for (int i = 0; i < info.Length; i++)
        {
            info[i] = new battle_info();
            info[i].UnMarshal(os);
        }
        // win_faction can only be read once every row has been consumed, including each row's
        // trailing name string.
        win_faction = os.unmarshal_int();
    }
}
