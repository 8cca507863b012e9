/*
 * Pairs a map_tid with a league id and a league name, serialised as three fields in a fixed order
 * that unmarshal must mirror exactly. Clone copies both numbers and clones the name.
 */
using GNET.Common;

namespace GNET.Rpcdata
{
	public class MapOwnerLeague : MarshalData
	{
		public uint map_tid;
		public long league_id;
		public Octets league_name;
		public MapOwnerLeague()
		{
			map_tid = 0u;
			league_id = 0L;
			league_name = new Octets();
		}

		public override object Clone()
		{
			return new MapOwnerLeague
			{
				map_tid = map_tid,
				league_id = league_id,
				league_name = (Octets)league_name.Clone()
			};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(map_tid);
			os.marshal(league_id);
			os.marshal(league_name);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref map_tid);
			os.unmarshal(ref league_id);
			os.unmarshal(league_name);
			return os;
		}
	}
}
