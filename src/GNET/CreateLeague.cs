/*
 * Serializes a league creation request. roleid, uclient_sid, the byte cost_type and league_name
 * are written and read in that order, and SizePolicy allows sizes up to 256.
 */
using GNET.Common;

namespace GNET
{
   public class CreateLeague : Protocol
	{
		public const int PROTOCOL_TYPE = 900;

		public long roleid;
		public uint uclient_sid;
		public byte cost_type;
		public Octets league_name;

		public CreateLeague() : base(PROTOCOL_TYPE)
		{
			roleid = 0;
			uclient_sid = 0;
			cost_type = 0;
			// league_name needs an instance before unmarshal runs, because unmarshal fills it in
			// place.
			league_name = new Octets();
		}

		public override object Clone()
		{
			return new CreateLeague
			{
				roleid = roleid,
				uclient_sid = uclient_sid,
				cost_type = cost_type,
				league_name = (Octets)league_name.Clone()
			};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(uclient_sid);
			os.marshal(cost_type);
			os.marshal(league_name);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(ref cost_type);
			// league_name is read last, matching the order marshal wrote it in.
			os.unmarshal(league_name);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			return size <= (256);
		}
	}
}
