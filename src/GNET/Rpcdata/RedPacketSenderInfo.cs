/*
 * Holds the sending role's id, name, prof, gender and league id, and is nested as the sender field
 * of RedPacketDetail, so its field order is part of that record's layout too. marshal and
 * unmarshal share one field order. Clone clones name.
 */
using GNET.Common;

namespace GNET.Rpcdata
{
	public class RedPacketSenderInfo : MarshalData
	{
		public long roleid;
		public Octets name;
		public byte prof;
		public byte gender;
		public long leagueid;
		public RedPacketSenderInfo()
		{
			roleid = 0L;
			name = new Octets();
			prof = 0;
			gender = 0;
			leagueid = 0L;
		}

		public override object Clone()
		{
			return new RedPacketSenderInfo
			{
				roleid = roleid,
				name = (Octets)name.Clone(),
				prof = prof,
				gender = gender,
				leagueid = leagueid
			};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(name);
			os.marshal(prof);
			os.marshal(gender);
			os.marshal(leagueid);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref roleid);
			os.unmarshal(name);
			os.unmarshal(ref prof);
			os.unmarshal(ref gender);
			os.unmarshal(ref leagueid);
			return os;
		}
	}
}
