/*
 * Serializes a request of two fields, roleid then uclient_sid. marshal and unmarshal keep that
 * order, and SizePolicy accepts sizes up to 128.
 */
using GNET.Common;

namespace GNET
{
   public class CheckNewMail : Protocol
	{
		public const int PROTOCOL_TYPE = 400;

		public long roleid;
		public uint uclient_sid;

		public CheckNewMail() : base(PROTOCOL_TYPE)
		{
			roleid = 0;
			uclient_sid = 0;
		}

		public override object Clone()
		{
			return new CheckNewMail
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
			// Both fields are value types, so they are read through ref to write into this object.
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			return size <= (128);
		}
	}
}
