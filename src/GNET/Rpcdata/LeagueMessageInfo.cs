/*
 * Keeps one league message as a role id, an int category and a byte block, and copies, writes and
 * reads it for LeagueInfo's messages list.
 */
using GNET.Common;

namespace GNET.Rpcdata
{
    /// <summary>
    /// A league message: its category and marshalled data.
    /// </summary>
    public class LeagueMessageInfo : MarshalData
    {
        public long roleid;
        public int category;
        /// <summary>
        /// Carried as raw Octets alongside category. This record neither builds nor parses its
        /// contents.
        /// </summary>
        public Octets data;

        public LeagueMessageInfo()
        {
            data = new Octets();
        }

        public override object Clone()
        {
            return new LeagueMessageInfo
            {
                roleid = roleid,
                category = category,
                data = (Octets)data.Clone()
            };
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(roleid);
            os.marshal(category);
            os.marshal(data);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            // The order is roleid, category, data, as marshal writes them.
            os.unmarshal(ref roleid);
            os.unmarshal(ref category);
            os.unmarshal(data);
            return os;
        }
    }
}
