/*
 * Serializes a log report made of a role id and an opaque Octets payload, written and read in that
 * order.
 */
using GNET.Common;

namespace GNET
{
   public class ClientLogReport : Protocol
	{
		public const int PROTOCOL_TYPE = 996;

		public long roleid;
		public Octets data;

		public ClientLogReport() : base(PROTOCOL_TYPE)
		{
			roleid = 0;
			data = new Octets();
		}

		public override object Clone()
		{
			return new ClientLogReport
			{
				roleid = roleid,
				data = (Octets)data.Clone()
			};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(data);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref roleid);
			os.unmarshal(data);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// The limit is inclusive: a size of 102400 passes and 102401 fails.
			return size <= (102400);
		}
	}
}
