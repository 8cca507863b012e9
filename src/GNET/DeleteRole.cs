/*
 * Serializes a role deletion request of roleid then uclient_sid. marshal and unmarshal keep that
 * order, and SizePolicy accepts sizes up to 128.
 */
using GNET.Common;

namespace GNET
{
   public class DeleteRole : Protocol
	{
		public const int PROTOCOL_TYPE = 27;

		public long roleid;
		public uint uclient_sid;

		public DeleteRole() : base(PROTOCOL_TYPE)
		{
			roleid = 0;
			uclient_sid = 0;
		}

		public override object Clone()
		{
			return new DeleteRole
			{
				roleid = roleid,
				uclient_sid = uclient_sid
			};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(uclient_sid);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// The limit is inclusive: 128 passes and 129 fails.
			return size <= (128);
		}
	}
}
