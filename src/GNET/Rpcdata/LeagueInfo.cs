/*
 * Holds a whole league in one record: its id, name and level, lists of LeagueMemberInfo,
 * LeagueMessageInfo and LeagueRightsInfo records, two auto-join bytes, and two byte blocks kept as
 * they are. Clone, marshal and unmarshal all handle the fields in the same order.
 */
using GNET.Common;

namespace GNET.Rpcdata
{
    /// <summary>
    /// A league with its members, messages, rights and settings; boss_infos and skill_info are kept marshalled.
    /// </summary>
    public class LeagueInfo : MarshalData
    {
        public long league_id;
        public Octets name;
        public byte level;
        public RpcDataVector<LeagueMemberInfo> members;
        public RpcDataVector<LeagueMessageInfo> messages;
        public RpcDataVector<LeagueRightsInfo> rights;
        public byte auto_join_switch;
        public byte auto_join_level_min;
        public Octets boss_infos;
        public Octets skill_info;

        public LeagueInfo()
        {
            // Every reference field is created here, so a fresh LeagueInfo can go straight to
            // unmarshal, which fills each field in place.
            name = new Octets();
            members = new RpcDataVector<LeagueMemberInfo>();
            messages = new RpcDataVector<LeagueMessageInfo>();
            rights = new RpcDataVector<LeagueRightsInfo>();
            boss_infos = new Octets();
            skill_info = new Octets();
        }

        /// <summary>
        /// Each list goes through its own Clone and each byte block through Octets.Clone, so none
        /// of the six reference fields is assigned directly.
        /// </summary>
        public override object Clone()
        {
            return new LeagueInfo
            {
                league_id = league_id,
                name = (Octets)name.Clone(),
                level = level,
                members = (RpcDataVector<LeagueMemberInfo>)members.Clone(),
                messages = (RpcDataVector<LeagueMessageInfo>)messages.Clone(),
                rights = (RpcDataVector<LeagueRightsInfo>)rights.Clone(),
                auto_join_switch = auto_join_switch,
                auto_join_level_min = auto_join_level_min,
                boss_infos = (Octets)boss_infos.Clone(),
                skill_info = (Octets)skill_info.Clone()
            };
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(league_id);
            os.marshal(name);
            os.marshal(level);
            // The three lists go out between level and the auto-join bytes: members first, then
            // messages, then rights.
            os.marshal(members);
            os.marshal(messages);
            os.marshal(rights);
            os.marshal(auto_join_switch);
            os.marshal(auto_join_level_min);
            // boss_infos and skill_info are written as raw Octets, and this record never reads
            // inside them.
            os.marshal(boss_infos);
            os.marshal(skill_info);
            return os;
        }

        /// <summary>
        /// Must read in exactly marshal's order, because a list read in the wrong place would take
        /// bytes meant for later fields.
        /// </summary>
        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref league_id);
            os.unmarshal(name);
            os.unmarshal(ref level);
            os.unmarshal(members);
            os.unmarshal(messages);
            os.unmarshal(rights);
            os.unmarshal(ref auto_join_switch);
            os.unmarshal(ref auto_join_level_min);
            os.unmarshal(boss_infos);
            os.unmarshal(skill_info);
            return os;
        }
    }
}
