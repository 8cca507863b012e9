/*
 * Holds another player's id, name, gender, profession, level and league id, and copies them or
 * writes them to and reads them from an OctetsStream.
 */
using GNET.Common;

namespace GNET.Rpcdata
{
    /// <summary>
    /// Base facts of another player.
    /// </summary>
    public class ElsePlayerBaseInfo : MarshalData
    {
        public long id;
        public Octets name;
        public byte gender;
        public byte prof;
        public byte level;
        /// <summary>
        /// Written last as a long, after the three one-byte fields.
        /// </summary>
        public long league_id;

        public ElsePlayerBaseInfo()
        {
            name = new Octets();
        }

        public override object Clone()
        {
            // The numbers are copied directly, while name goes through Octets.Clone instead of
            // being assigned.
            return new ElsePlayerBaseInfo
            {
                id = id,
                name = (Octets)name.Clone(),
                gender = gender,
                prof = prof,
                level = level,
                league_id = league_id
            };
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(id);
            os.marshal(name);
            os.marshal(gender);
            os.marshal(prof);
            os.marshal(level);
            os.marshal(league_id);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            // Must match marshal's order: id, name, gender, prof, level, league_id.
            os.unmarshal(ref id);
            os.unmarshal(name);
            os.unmarshal(ref gender);
            os.unmarshal(ref prof);
            os.unmarshal(ref level);
            os.unmarshal(ref league_id);
            return os;
        }
    }
}
