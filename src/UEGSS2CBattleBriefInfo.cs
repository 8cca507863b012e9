/*
 * Carries command 174's summary: six ints for faction, score and the mine, kill and death tallies,
 * followed by a list of InfoInfo records of three ints each. Marshal appends the six ints and then
 * every info entry. UnMarshal reads the six ints and then builds info entry by entry, and each
 * entry decodes its own fields in the order battle_faction, scores, kill_player_num.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 174.
/// </summary>
public class UEGSS2CBattleBriefInfo : UEGSCmd
{
    public int myFaction;
    public int score;
    public int mine_num;
    public int kill_npc_num;
    public int kill_player_num;
    public int death_num;
    public InfoInfo[] info;

    public UEGSS2CBattleBriefInfo() : base(174) { }

    public class InfoInfo
    {
        public int battle_faction;
        public int scores;
        public int kill_player_num;

        /// <summary>
        /// InfoInfo's UnMarshal and Marshal list the same three ints in the same order. Changing
        /// one without the other shifts every later entry in the stream.
        /// </summary>
        public void UnMarshal(OctetsStreamLE os)
        {
            battle_faction = os.unmarshal_int();
            scores = os.unmarshal_int();
            kill_player_num = os.unmarshal_int();
        }

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(battle_faction);
            os.marshal(scores);
            os.marshal(kill_player_num);
        }
    }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(myFaction);
        os.marshal(score);
        os.marshal(mine_num);
        os.marshal(kill_npc_num);
        os.marshal(kill_player_num);
        os.marshal(death_num);
        for (int i = 0; i < info.Length; i++)
            info[i].Marshal(os);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        myFaction = os.unmarshal_int();
        score = os.unmarshal_int();
        mine_num = os.unmarshal_int();
        kill_npc_num = os.unmarshal_int();
        kill_player_num = os.unmarshal_int();
        death_num = os.unmarshal_int();
        info = new InfoInfo[(int)death_num];
        for (int i = 0; i < info.Length; i++)
        {
            info[i] = new InfoInfo();
            info[i].UnMarshal(os);
        }
    }
}
